/*
 * Computes display values for an option quote board: for each strike row it derives estimated open
 * interest, signed in/out quantity ratios with top-two ranks, estimated-open ratios with top-three
 * ranks, CSS classes for the strike band and spreads, and summary figures on
 * optionQuote.optionQuoteStat. CalcOptionSmartQuoteAdditional is the main pass; it calls
 * CalcOptionSmartQuoteTemperature and ends by storing TimeValue, which
 * CalcOptionSmartQuoteTimeValueChangeRate then compares with the value kept from its own previous
 * run. CalcQuoteValue fills CallTimeValue and PutTimeValue for one row, and the Additional pass
 * later sums those fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuoteSocket.Models;

namespace QuoteSocket.Business
{
    // OptionSmartQuote 商業邏輯計算
    public class OptionSmartQuoteBusiness
    {
        // OptionSmartQuote 加值計算
        public void CalcOptionSmartQuoteAdditional(QuoteModel.OptionSmartQuoteModel optionQuote)
        {
            // Scratch values for the whole pass; several are reset again right before the step
            // that uses them.
            double callInOutQtyMin = 0, callInOutQtyRange = 0, putInOutQtyMin = 0, putInOutQtyRange = 0;
            int rank = 0;
            double callEstimateOpenQtyMax = 0, putEstimateOpenQtyMax = 0;
            List<int> listCallEstimateOpenRatio = new List<int>();
            List<int> listPutEstimateOpenRatio = new List<int>();
            double temperature = 0;
            int inOutRatioRank = 0, estimateOpenRank = 0;
            double callTimeValueSum = 0, putTimeValueSum = 0;
            // 設置Call及Put預估未平倉口數
            foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
            {
                // 設置Call預估未平倉口數
                int estimateOpenQty = 0;
                // When any of the three values is not positive, CallEstimateOpenQty is not written
                // here, so the row keeps whatever value it already had.
                if (item.CallOpenInterest > 0 && item.CallTotalQty > 0 && item.CallAvg > 0)
                {
                    // 有未平倉口數 且 有成交口數 且均價大於0
                    if (item.CallAvg > 50)
                    {
                        // For example, OpenInterest 1000, TotalQty 500 and CallAvg 60 give 1000 +
                        // 300 = 1300; with CallAvg 40 the same row gives 1000 + 200 = 1200.
                        // Convert.ToInt32 rounds to the nearest integer, with halves going to the
                        // even neighbour.
                        estimateOpenQty = Convert.ToInt32(Convert.ToDouble(item.CallTotalQty) * 0.6);
                    }
                    else
                    {
                        estimateOpenQty = Convert.ToInt32(Convert.ToDouble(item.CallTotalQty) * 0.4);
                    }
                    item.CallEstimateOpenQty = item.CallOpenInterest + estimateOpenQty;
                }

                // 設置Put預估未平倉口數
                estimateOpenQty = 0;
                // Same rule as the Call side, using the Put open interest, volume and average
                // price.
                if (item.PutOpenInterest > 0 && item.PutTotalQty > 0 && item.PutAvg > 0)
                {
                    // 有未平倉口數 且 有成交口數 且均價大於0
                    if (item.PutAvg > 50)
                    {
                        estimateOpenQty = Convert.ToInt32(Convert.ToDouble(item.PutTotalQty) * 0.6);
                    }
                    else
                    {
                        estimateOpenQty = Convert.ToInt32(Convert.ToDouble(item.PutTotalQty) * 0.4);
                    }
                    item.PutEstimateOpenQty = item.PutOpenInterest + estimateOpenQty;
                }
            }

            // 增加標示目前變盤點
            if (optionQuote.optionSymbolPrice.FuturePriceAvg > 0)
            {
                // The strike nearest FuturePriceAvg becomes the center; the strict < below keeps
                // the first row on a tie.
                int optCenterPriceTemp = 0;
                int minDistanceTemp = 999999;
                // Holds CallAvg + PutAvg at the center strike, which sets the half-width of the
                // highlighted band.
                double maxDistanceTemp = 0;
                foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
                {
                    if (Math.Abs((optionQuote.optionSymbolPrice.FuturePriceAvg - (double)item.StrikePrice)) < minDistanceTemp)
                    {
                        optCenterPriceTemp = item.StrikePrice;
                        // Both prices are whole numbers, so the distance kept as int is exact.
                        minDistanceTemp = Convert.ToInt32(Math.Abs((optionQuote.optionSymbolPrice.FuturePriceAvg - (double)item.StrikePrice)));
                        maxDistanceTemp = item.CallAvg + item.PutAvg;
                    }
                }

                foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
                {
                    // Both bounds are exclusive. For example, center 17000 with CallAvg 120 and
                    // PutAvg 130 highlights strikes above 16700 and below 17300.
                    if (item.StrikePrice > (optCenterPriceTemp - maxDistanceTemp - 50) && item.StrikePrice < (optCenterPriceTemp + maxDistanceTemp + 50))
                    {
                        item.StrikePriceCss = "bg-warning text-white";
                    }
                    else
                    {
                        item.StrikePriceCss = "bg-secondary text-white";
                    }

                    // Checked after the band test so the center strike's class overrides the band
                    // class.
                    if (item.StrikePrice == optCenterPriceTemp)
                    {
                        item.StrikePriceCss = "bg-danger2 text-white";
                    }
                }
            }


            // 設置Call盤內外增減碼的最大與最小值
            callInOutQtyMin = 0;
            callInOutQtyRange = 0;
            // 設置Put盤內外增減碼的最大與最小值
            putInOutQtyMin = 0;
            putInOutQtyRange = 0;
            // A range is computed only when at least one row is positive. Because the result is
            // |max| + |min|, a max of 300 and a min of -100 give a range of 400.
            if (optionQuote.listOptionSmartPrice.Any(m => m.CallInOutQty > 0))
            {
                double CallInOutQtyMax = optionQuote.listOptionSmartPrice.Max(m => m.CallInOutQty);
                callInOutQtyMin = optionQuote.listOptionSmartPrice.Min(m => m.CallInOutQty);
                callInOutQtyRange = Math.Abs(CallInOutQtyMax) + Math.Abs(callInOutQtyMin);
            }
            if (optionQuote.listOptionSmartPrice.Any(m => m.PutInOutQty > 0))
            {
                double PutInOutQtyMax = optionQuote.listOptionSmartPrice.Max(m => m.PutInOutQty);
                putInOutQtyMin = optionQuote.listOptionSmartPrice.Min(m => m.PutInOutQty);
                putInOutQtyRange = Math.Abs(PutInOutQtyMax) + Math.Abs(putInOutQtyMin);
            }

            List<int> listCallInOutRatio = new List<int>();
            List<int> listPutInOutRatio = new List<int>();
            // Ratios and ranks from an earlier call on this quote are cleared first, so a strike or
            // side that gets none this time shows none.
            foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
            {
                item.CallInOutRatio = 0;
                item.PutInOutRatio = 0;
                item.CallInOutRatioRank = 0;
                item.PutInOutRatioRank = 0;
                item.CallEstimateOpenRank = 0;
                item.PutEstimateOpenRank = 0;
            }
            // 設置Call及Put盤內外增減碼的比例
            if (callInOutQtyRange > 0 && putInOutQtyRange > 0)
            {
                foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
                {
                    if (item.CallInOutQty != 0)
                    {
                        // With a range of 400, a quantity of -100 gives 25, and the sign restored
                        // below makes it -25, so the ratio lies between -100 and 100.
                        item.CallInOutRatio = Convert.ToInt32((Math.Abs(item.CallInOutQty) / callInOutQtyRange) * 100);
                        if (item.CallInOutQty < 0)
                        {
                            item.CallInOutRatio = item.CallInOutRatio * -1;
                        }
                        item.CallInOutRatioRank = 0;
                        listCallInOutRatio.Add(item.CallInOutRatio);
                    }
                    if (item.PutInOutQty != 0)
                    {
                        item.PutInOutRatio = Convert.ToInt32((Math.Abs(item.PutInOutQty) / putInOutQtyRange) * 100);
                        if (item.PutInOutQty < 0)
                        {
                            item.PutInOutRatio = item.PutInOutRatio * -1;
                        }
                        item.PutInOutRatioRank = 0;
                        listPutInOutRatio.Add(item.PutInOutRatio);
                    }
                }
            }
            // Ranks are assigned only when there are more than two nonzero ratios. The two most
            // negative get -1 and -2 and the two most positive get 1 and 2; for example, -40, -10,
            // 5, 30 and 60 rank as -1, -2, none, 2 and 1.
            rank = 1;
            if (listCallInOutRatio.Count > 2)
            {
                // 由小至大排序
                listCallInOutRatio.Sort();
                for (int i = 0; i < 2; i++)
                {
                    foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
                    {
                        // The Rank == 0 test sends a repeated ratio value to the next unranked
                        // row. The sign test means the most negative slots stay empty if fewer
                        // than two ratios are negative.
                        if (item.CallInOutRatio == listCallInOutRatio[i] && item.CallInOutRatio < 0 && item.CallInOutRatioRank == 0)
                        {
                            item.CallInOutRatioRank = (i + 1) * -1;
                            break;
                        }
                    }
                }
                // Walks the two largest sorted values. rank is increased only when a positive row
                // is matched, so ranks stay consecutive from 1.
                for (int i = listCallInOutRatio.Count - 1; i > listCallInOutRatio.Count - 3; i--)
                {
                    foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
                    {
                        if (item.CallInOutRatio == listCallInOutRatio[i] && item.CallInOutRatio > 0 && item.CallInOutRatioRank == 0)
                        {
                            item.CallInOutRatioRank = rank;
                            rank++;
                            break;
                        }
                    }
                }
            }

            if (listPutInOutRatio.Count > 2)
            {
                // 由小至大排序
                listPutInOutRatio.Sort();
                // The Put side resets rank itself; the Call side relies on the assignment made
                // before its block.
                rank = 1;
                for (int i = 0; i < 2; i++)
                {
                    foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
                    {
                        if (item.PutInOutRatio == listPutInOutRatio[i] && item.PutInOutRatio < 0 && item.PutInOutRatioRank == 0)
                        {
                            item.PutInOutRatioRank = (i + 1) * -1;
                            break;
                        }
                    }
                }
                for (int i = listPutInOutRatio.Count - 1; i > listPutInOutRatio.Count - 3; i--)
                {
                    foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
                    {
                        if (item.PutInOutRatio == listPutInOutRatio[i] && item.PutInOutRatio > 0 && item.PutInOutRatioRank == 0)
                        {
                            item.PutInOutRatioRank = rank;
                            rank++;
                            break;
                        }
                    }
                }
            }

            // 設置預估未平倉口數的最大值
            callEstimateOpenQtyMax = 0;
            putEstimateOpenQtyMax = 0;
            // The maximum is taken only when some row is positive, so a zero maximum disables the
            // ratio step below.
            if (optionQuote.listOptionSmartPrice.Any(w => w.CallEstimateOpenQty > 0))
            {
                callEstimateOpenQtyMax = optionQuote.listOptionSmartPrice.Max(m => m.CallEstimateOpenQty);
            }
            if (optionQuote.listOptionSmartPrice.Any(w => w.PutEstimateOpenQty > 0))
            {
                putEstimateOpenQtyMax = optionQuote.listOptionSmartPrice.Max(m => m.PutEstimateOpenQty);
            }

            // 設置Call及Put預估未平倉口數的比例
            listCallEstimateOpenRatio = new List<int>();
            listPutEstimateOpenRatio = new List<int>();
            if (callEstimateOpenQtyMax > 0 && putEstimateOpenQtyMax > 0)
            {
                foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
                {
                    // Each row's value is expressed as a percentage of the side's maximum, so the
                    // largest row is 100. Both sides are computed only when both maximums are
                    // positive.
                    item.CallEstimateOpenRatio = Convert.ToInt32((Convert.ToDouble(item.CallEstimateOpenQty) / callEstimateOpenQtyMax) * 100);
                    item.PutEstimateOpenRatio = Convert.ToInt32((Convert.ToDouble(item.PutEstimateOpenQty) / putEstimateOpenQtyMax) * 100);
                    item.CallEstimateOpenRank = 0;
                    item.PutEstimateOpenRank = 0;
                    listCallEstimateOpenRatio.Add(item.CallEstimateOpenRatio);
                    listPutEstimateOpenRatio.Add(item.PutEstimateOpenRatio);
                }
            }
            // The top three ratios are ranked 1 to 3, and only when more than four rows were
            // collected. Equal ratios go to distinct rows through the Rank == 0 test.
            if (listCallEstimateOpenRatio.Count > 4)
            {
                listCallEstimateOpenRatio.Sort();
                rank = 1;
                for (int i = listCallEstimateOpenRatio.Count - 1; i > listCallEstimateOpenRatio.Count - 4; i--)
                {
                    foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
                    {
                        if (item.CallEstimateOpenRatio == listCallEstimateOpenRatio[i] && item.CallEstimateOpenRank == 0)
                        {
                            item.CallEstimateOpenRank = rank;
                            rank++;
                            break;
                        }
                    }
                }
            }
            if (listPutEstimateOpenRatio.Count > 4)
            {
                listPutEstimateOpenRatio.Sort();
                rank = 1;
                for (int i = listPutEstimateOpenRatio.Count - 1; i > listPutEstimateOpenRatio.Count - 4; i--)
                {
                    foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
                    {
                        if (item.PutEstimateOpenRatio == listPutEstimateOpenRatio[i] && item.PutEstimateOpenRank == 0)
                        {
                            item.PutEstimateOpenRank = rank;
                            rank++;
                            break;
                        }
                    }
                }
            }

            // 設置價差css
            foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
            {
                // Cleared first so a spread that has left the 10 to 20 range (inclusive) loses its
                // earlier class.
                item.CallSpread100Css = "";
                item.PutSpread100Css = "";
                if (item.CallSpread100 >= 10 && item.CallSpread100 <= 20)
                {
                    item.CallSpread100Css = "info-light-background";
                }
                if (item.PutSpread100 >= 10 && item.PutSpread100 <= 20)
                {
                    item.PutSpread100Css = "info-light-background";
                }
            }

            // 設置Call及Put盤內外增減碼的總和
            optionQuote.optionQuoteStat.CallInOutQtyTotal = optionQuote.listOptionSmartPrice.Sum(m => m.CallInOutQty);
            optionQuote.optionQuoteStat.PutInOutQtyTotal = optionQuote.listOptionSmartPrice.Sum(m => m.PutInOutQty);

            // 計算市場溫度
            temperature = 0;
            // temperature starts at 0 and the callee leaves it unchanged when there is nothing to
            // weigh, so the stored value is 0 in that case.
            CalcOptionSmartQuoteTemperature(optionQuote.listOptionSmartPrice, ref temperature);
            optionQuote.optionQuoteStat.Temperature = temperature;

            // 設置焦點報價
            inOutRatioRank = 0;
            estimateOpenRank = 0;
            // The focus lists are rebuilt on every pass. A side of a strike is included when it
            // holds either an in/out rank or an estimated-open rank.
            optionQuote.optionQuoteStat.CallQuoteFocus.Clear();
            optionQuote.optionQuoteStat.PutQuoteFocus.Clear();
            foreach (QuoteModel.OptionSmartQuotePriceModel item in optionQuote.listOptionSmartPrice)
            {
                // Call焦點報價
                inOutRatioRank = item.CallInOutRatioRank;
                estimateOpenRank = item.CallEstimateOpenRank;
                if (inOutRatioRank != 0 || estimateOpenRank != 0)
                {
                    QuoteModel.OptionQuoteFocusModel optionQuoteFocus = new QuoteModel.OptionQuoteFocusModel();
                    optionQuoteFocus.StrikePrice = item.StrikePrice;
                    optionQuoteFocus.StrikePriceCss = item.StrikePriceCss;
                    optionQuoteFocus.InOutRatioRank = inOutRatioRank;
                    optionQuoteFocus.EstimateOpenRank = estimateOpenRank;
                    optionQuoteFocus.PriceAvg = item.CallAvg;
                    optionQuoteFocus.Spread100 = item.CallSpread100;
                    optionQuoteFocus.Spread100Css = item.CallSpread100Css;
                    optionQuote.optionQuoteStat.CallQuoteFocus.Add(optionQuoteFocus);
                }

                // Put焦點報價
                inOutRatioRank = item.PutInOutRatioRank;
                estimateOpenRank = item.PutEstimateOpenRank;
                if (inOutRatioRank != 0 || estimateOpenRank != 0)
                {
                    QuoteModel.OptionQuoteFocusModel optionQuoteFocus = new QuoteModel.OptionQuoteFocusModel();
                    optionQuoteFocus.StrikePrice = item.StrikePrice;
                    optionQuoteFocus.StrikePriceCss = item.StrikePriceCss;
                    optionQuoteFocus.InOutRatioRank = inOutRatioRank;
                    optionQuoteFocus.EstimateOpenRank = estimateOpenRank;
                    optionQuoteFocus.PriceAvg = item.PutAvg;
                    optionQuoteFocus.Spread100 = item.PutSpread100;
                    optionQuoteFocus.Spread100Css = item.PutSpread100Css;
                    optionQuote.optionQuoteStat.PutQuoteFocus.Add(optionQuoteFocus);
                }
            }

            // 設置時間價值 
            callTimeValueSum = optionQuote.listOptionSmartPrice.Sum(s => s.CallTimeValue);
            putTimeValueSum = optionQuote.listOptionSmartPrice.Sum(s => s.PutTimeValue);
            // This stores the sum of the per-row time values filled in by CalcQuoteValue. It is
            // the input that CalcOptionSmartQuoteTimeValueChangeRate compares against
            // TimeValuePrevious.
            optionQuote.optionQuoteStat.TimeValue = Convert.ToInt32(callTimeValueSum + putTimeValueSum);


        }

        // OptionSmartQuote 溫度計算
        public void CalcOptionSmartQuoteTemperature(List<QuoteModel.OptionSmartQuotePriceModel> listOptionSmartQuote, ref double temperature)
        {
            // 溫度計算：(CallSum / (CallSum + PutSum) ) * 100
            double callSum = 0;
            // Each side is weighted by average price times estimated open quantity. For example,
            // callSum 60000 and putSum 40000 give 60.
            double putSum = 0;
            foreach (QuoteModel.OptionSmartQuotePriceModel item in listOptionSmartQuote)
            {
                // 金額大於600或小於等於0的不計算
                if (item.CallAvg > 0 && item.CallAvg <= 600 && item.CallEstimateOpenQty > 0)
                {
                    callSum += item.CallAvg * item.CallEstimateOpenQty;
                }
                if (item.PutAvg > 0 && item.PutAvg <= 600 && item.PutEstimateOpenQty > 0)
                {
                    putSum += item.PutAvg * item.PutEstimateOpenQty;
                }
            }
            if ((callSum + putSum) > 0)
            {
                // Math.Round with no mode rounds halves to the even neighbour, so 62.5 becomes 62.
                temperature = Math.Round((callSum / (callSum + putSum)) * 100, 0);
            }
        }

        // OptionSmartQuote 時間價值的變化比例
        public void CalcOptionSmartQuoteTimeValueChangeRate(QuoteModel.OptionSmartQuoteModel optionQuote)
        {
            // 當時間價值不為0
            if (optionQuote.optionQuoteStat.TimeValue != 0)
            {
                // 有前一次時間價值時
                if (optionQuote.optionQuoteStat.TimeValuePrevious != 0)
                {
                    // The percent change from the previous value is rounded to one decimal;
                    // previous 2000 and current 2100 give 5.0. TimeValuePrevious is then updated,
                    // so each call compares with the preceding nonzero TimeValue.
                    optionQuote.optionQuoteStat.TimeValuePreviousRate = Math.Round((Convert.ToDouble(optionQuote.optionQuoteStat.TimeValue - optionQuote.optionQuoteStat.TimeValuePrevious) / Convert.ToDouble(optionQuote.optionQuoteStat.TimeValuePrevious)) * 100, 1);
                    optionQuote.optionQuoteStat.TimeValuePrevious = optionQuote.optionQuoteStat.TimeValue;
                }
                else // 沒有前一次時間價值時
                {
                    // The first nonzero value only seeds TimeValuePrevious and leaves the rate as
                    // it was.
                    optionQuote.optionQuoteStat.TimeValuePrevious = optionQuote.optionQuoteStat.TimeValue;
                }
            }
        }

        // OptionSmartQuote 計算行權價的內外價值
        public void CalcQuoteValue(List<QuoteModel.OptionSmartQuotePriceModel> listQuote, double futurePrice, int row, string CallPut)
        {
            // 超過此金額的改取另一方的時間價值
            int OptionAvgCutPrice = 1000;

            // 計算 內外價值
            if (CallPut == "Call")
            {
                // Both price branches copy whatever PutTimeValue the row holds at that moment, so
                // the order of the Call and Put calls for a row decides the copied value. A
                // CallPut other than "Call" or "Put" changes nothing.
                if (listQuote[row].CallAvg > OptionAvgCutPrice)
                {
                    listQuote[row].CallTimeValue = listQuote[row].PutTimeValue;
                }
                else if (listQuote[row].CallAvg > 250) // 週選Call大於250時
                {
                    listQuote[row].CallTimeValue = listQuote[row].PutTimeValue;
                }
                else
                {
                    // If the strike is above the future price, the call has no intrinsic part and
                    // the whole average counts as time value.
                    if (listQuote[row].StrikePrice > futurePrice)
                    {
                        listQuote[row].CallTimeValue = listQuote[row].CallAvg;
                    }
                    else
                    {
                        // Subtracts the intrinsic part, futurePrice - StrikePrice. For example,
                        // strike 17000, future 17100 and CallAvg 150 give 50, and a negative
                        // result falls back to the put's value.
                        listQuote[row].CallTimeValue = Math.Round(listQuote[row].CallAvg + listQuote[row].StrikePrice - futurePrice, 1);
                        if (listQuote[row].CallTimeValue < 0)
                        {
                            listQuote[row].CallTimeValue = listQuote[row].PutTimeValue;
                        }
                    }
                }
            }
            else if (CallPut == "Put")
            {
                if (listQuote[row].PutAvg > OptionAvgCutPrice)
                {
                    listQuote[row].PutTimeValue = listQuote[row].CallTimeValue;
                }
                else if (listQuote[row].PutAvg > 250) // 週選Put大於250時
                {
                    listQuote[row].PutTimeValue = listQuote[row].CallTimeValue;
                }
                else
                {
                    // Mirror of the Call rule: a strike below the future price leaves the whole
                    // put average as time value.
                    if (listQuote[row].StrikePrice < futurePrice)
                    {
                        listQuote[row].PutTimeValue = listQuote[row].PutAvg;
                    }
                    else
                    {
                        // For example, strike 17200, future 17100 and PutAvg 180 give 180 - 100 =
                        // 80.
                        listQuote[row].PutTimeValue = Math.Round(listQuote[row].PutAvg + futurePrice - listQuote[row].StrikePrice, 1);
                        if (listQuote[row].PutTimeValue < 0)
                        {
                            listQuote[row].PutTimeValue = listQuote[row].CallTimeValue;
                        }
                    }
                }
            }
        }
    }
}
