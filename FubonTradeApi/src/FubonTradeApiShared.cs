/*
 * Wraps one FubonSDK instance for futures and options trading: login and logout, account
 * selection, margin-equity polling, symbol code conversion, limit-order placement for single and
 * two-leg option orders, and open-position queries mapped into OpenPositionModel. The constructor
 * subscribes to the SDK's order, order-change, fill and event callbacks. Those handlers turn SDK
 * data into TradeReplyModel and ActionMessagePacket events for subscribers. Callers must log in
 * with NeoLogin and pick an account with SetUseAccount before placing orders or querying
 * positions, because those methods throw while UseAccount is null. State shared across calls is
 * the SDK, the selected account, the login flag and a rights object refreshed at most once a
 * minute.
 */
using System;
using System.Collections.Generic;

using JalbeBex.Model;
using JalbeBex.Util;
using Newtonsoft.Json;
using QuoteSocket.Business;
using FubonTradeApi.Models;
using JalbeBex.Form;
using QuoteSocket.Models;
using FubonNeo.Sdk;
using QuoteSocket.PacketItem;

namespace FubonTradeApi
{
    /// <summary>
    /// Holds all SDK state for one session. Its public events are the only way order, fill and
    /// diagnostic information leaves this class, so a host must subscribe before the SDK begins
    /// reporting.
    /// </summary>
    public class FubonTradeApiShared
    {
        /// <summary>
        /// Created once in the constructor and used by every query, order and callback, so all
        /// calls share its login session.
        /// </summary>
        FubonNeo.Sdk.FubonSDK sdk;
        public event EventHandler<TradeReplyModel> OnTradeReply;
        public event EventHandler<ActionMessagePacket> OnActionMessage;
        public event EventHandler<ExceptionModel> OnException;
        public bool isFutureTradeTime = false;
        
        public bool isLog = false;

        /// <summary>
        /// Account used by order placement, position queries and rights polling; it stays null
        /// until SetUseAccount or a direct assignment sets it.
        /// </summary>
        public FubonNeo.Sdk.Account UseAccount;
        /// <summary>
        /// Set to true only by a successful NeoLogin and to false only by a successful NeoLogout; a
        /// failed login leaves the previous value in place.
        /// </summary>
        public bool isLogin = false;
        /// <summary>
        /// Starts one hour in the past so the first GetFutureRights call is already past the
        /// 60-second throttle and queries the SDK at once.
        /// </summary>
        DateTime GetFutureRightsTime = DateTime.Now.AddHours(-1);
        /// <summary>
        /// A single instance is overwritten and returned on each refresh, so every object a caller
        /// received earlier sees the newest values.
        /// </summary>
        FutureRightsModel rights = new FutureRightsModel();
        
        public FubonTradeApiShared()
        {
            // Handlers are attached right after construction, so callbacks reach this object as
            // soon as the SDK raises them.
            sdk = new FubonNeo.Sdk.FubonSDK();
            sdk.OnFutoptOrder += OnFutoptOrder;
            sdk.OnFutoptOrderChanged += OnFutoptOrderChanged;
            sdk.OnFutoptFilled += OnFutoptFilled;
            sdk.OnEvent += OnEvent;
            sdk.OnFilled += OnFilled;
        }
        //富邦新一代登入
        public FubonNeo.Sdk.LoginResponse NeoLogin(string userId, string userPwd, string caPath, string caPwd)
        {
            // All four credentials must be non-empty; a null or empty value throws before the SDK
            // is contacted.
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(userPwd) || string.IsNullOrEmpty(caPath) || string.IsNullOrEmpty(caPwd))
            {
                throw new Exception(SysMessage.MissingRequiredParameters);
            }

            FubonNeo.Sdk.LoginResponse response = sdk.Login(userId, userPwd, caPath, caPwd);
            // A null response or one with isSuccess false leaves isLogin unchanged, and the
            // response is returned so the caller can read the failure details.
            if (response != null && response.isSuccess)
            {
                isLogin = true;
            }
            return response;
        }

        public bool NeoLogout()
        {
            // isLogin is cleared only when the SDK reports a successful logout.
            bool response = sdk.Logout();
            if (response)
            {
                isLogin = false;
            }
            return response;
        }
        public FutureRightsModel GetFutureRights()
        {
            // Throttles margin queries: if 60 seconds or less have passed since the last refresh,
            // the method returns null rather than the cached rights. For example, a call 30
            // seconds after a refresh gets null, and a call 61 seconds after it queries again.
            var diffSeconds = DateUtil.DateDiff(JalbeBex.Model.DateDiffCompareTypeEnum.Second, GetFutureRightsTime, DateTime.Now);
            if (diffSeconds > 60)
            {
                // The timestamp moves forward before the query, so a failed query or a null
                // account still blocks another attempt for the next 60 seconds.
                GetFutureRightsTime = DateTime.Now;
                if (UseAccount != null)
                {
                    var accountData = sdk.FutOptAccounting.QueryMarginEquity(UseAccount);
                    if (accountData != null && accountData.isSuccess && accountData.data != null)
                    {
                        foreach(var info in accountData.data)
                        {
                            // Only the NTD currency row is used. If no row matches, the query
                            // fails, or no account is set, the method returns null.
                            if (info.currency == "NTD")
                            {
                                // Equity adds today's equity and the option value and is rounded
                                // to an int. AbleAmt is the available margin.
                                rights.Equity = Convert.ToInt32(info.todayEquity + info.optValue);
                                rights.AbleAmt = Convert.ToInt32(info.availableMargin);
                                return rights;
                            }
                        }
                    }
                }
            }
            return null;
        }
        public void SetUseAccount(FubonNeo.Sdk.Account account)
        {
            UseAccount = account;
        }
        /// <summary>
        /// Maps a generic 5-character futures code to the SDK's contract code by appending a month
        /// letter from ConvertMonth2Eng and the last digit of the expiry year. A 10-character code
        /// passes through unchanged, and any other length throws.
        /// </summary>
        public string ConvertSymbolToFubonSymbolNeo(string symbol)
        {
            string result = symbol;
            // Expiry dates come from the current clock, so the same input maps to a different
            // contract after a rollover.
            DateTime monthExpDate = ExchangeUtil.GetMonthExpDate(DateTime.Now);
            int week = 0;
            // week receives the index of the current weekly expiry and decides which weekly code
            // below is accepted.
            DateTime weekExpDate = ExchangeUtil.GetWeekExpDate(ref week, DateTime.Now);
            string week5ExpDate = "";
            ExchangeUtil.GetWeek5ExpDate(ref week5ExpDate, DateTime.Now);
            if (symbol.Length == 5)
            {
                if (symbol == "MTX00")
                {
                    // For example, a monthly expiry in March of a year ending in 5 gives "MXF" +
                    // "C" + "5" = "MXFC5".
                    result = $"MXF{ConvertMonth2Eng(monthExpDate.Month)}{monthExpDate.Year.ToString()[monthExpDate.Year.ToString().Length - 1]}";
                }
                else if (symbol == "MX100" && week == 1)
                {
                    // Weekly codes convert only when week matches their digit; "MX100" when week
                    // is 2 falls through to the throw below.
                    result = $"MX1{ConvertMonth2Eng(weekExpDate.Month)}{weekExpDate.Year.ToString()[monthExpDate.Year.ToString().Length - 1]}";
                }
                else if (symbol == "MX200" && week == 2)
                {
                    result = $"MX2{ConvertMonth2Eng(weekExpDate.Month)}{weekExpDate.Year.ToString()[monthExpDate.Year.ToString().Length - 1]}";
                }
                else if (symbol == "MX400" && week == 4)
                {
                    result = $"MX4{ConvertMonth2Eng(weekExpDate.Month)}{weekExpDate.Year.ToString()[monthExpDate.Year.ToString().Length - 1]}";
                }
                else if (symbol == "MX500" && week == 5)
                {
                    result = $"MX5{ConvertMonth2Eng(weekExpDate.Month)}{weekExpDate.Year.ToString()[monthExpDate.Year.ToString().Length - 1]}";
                }
                else
                {
                    // Reached for an unknown 5-character code or a weekly code whose week is not
                    // current.
                    throw new Exception("查無代碼轉換: " + symbol);
                }
            }
            else if (symbol.Length == 10)
            {
                result = symbol;
            }
            else
            {
                throw new Exception("查無代碼轉換: " + symbol);
            }
            return result;
        }
        /// <summary>
        /// Reverses ConvertSymbolToFubonSymbolNeo using only the first three characters, so month
        /// and year are discarded. For example, "MXFC5" becomes "MTX00". Ten-character codes pass
        /// through, and other lengths or prefixes throw.
        /// </summary>
        public string ConverFubonSymbolToSymbol(string symbol)
        {
            string result = symbol;
            DateTime monthExpDate = ExchangeUtil.GetMonthExpDate(DateTime.Now);
            int week = 0;
            DateTime weekExpDate = ExchangeUtil.GetWeekExpDate(ref week, DateTime.Now);
            string week5ExpDate = "";
            ExchangeUtil.GetWeek5ExpDate(ref week5ExpDate, DateTime.Now);
            if (symbol.Length == 5)
            {
                // Safe only because the length is exactly 5 here.
                string symCode = symbol.Substring(0, 3);
                if (symCode == "MXF")
                {
                    result = "MTX00";
                }
                else if (symCode == "MX1")
                {
                    result = "MX100";
                }
                else if (symCode == "MX2")
                {
                    result = "MX200";
                }
                else if (symCode == "MX4")
                {
                    result = "MX400";
                }
                else if (symCode == "MX5")
                {
                    result = "MX500";
                }
                else
                {
                    throw new Exception("查無代碼轉換:" + symbol);
                }
            }
            else if (symbol.Length == 10)
            {
                result = symbol;
            }
            else
            {
                throw new Exception("查無代碼轉換:" + symbol);
            }
            return result;
        }
        /// <summary>
        /// Reads the contract letter at index 8 and the year digit at index 9, so symbol must be at
        /// least 10 characters long or Substring throws. Results are written through the ref
        /// parameters.
        /// </summary>
        public void ConvertOptionCodeToFubonSymbol(string symbol, ref string month, ref string year, ref string callPut)
        {
            string monthLetter = symbol.Substring(8, 1);
            string yearDigit = symbol.Substring(9, 1);
            // Only digits 5 to 9 are mapped, to "25" through "29"; any other digit leaves year as
            // the caller passed it.
            if (yearDigit == "5")
            {
                year = "25";
            }
            else if (yearDigit == "6")
            {
                year = "26";
            }
            else if (yearDigit == "7")
            {
                year = "27";
            }
            else if (yearDigit == "8")
            {
                year = "28";
            }
            else if (yearDigit == "9")
            {
                year = "29";
            }
            // Letters A to L mean calls for months 1 to 12, and M to X mean puts for months 1 to
            // 12. For example, "N" gives month "02" and callPut "P". An unlisted letter leaves
            // both month and callPut unchanged.
            if (monthLetter == "A")
            {
                month = "01";
                callPut = "C";
            }
            else if (monthLetter == "B")
            {
                month = "02";
                callPut = "C";
            }
            else if (monthLetter == "C")
            {
                month = "03";
                callPut = "C";
            }
            else if (monthLetter == "D")
            {
                month = "04";
                callPut = "C";
            }
            else if (monthLetter == "E")
            {
                month = "05";
                callPut = "C";
            }
            else if (monthLetter == "F")
            {
                month = "06";
                callPut = "C";
            }
            else if (monthLetter == "G")
            {
                month = "07";
                callPut = "C";
            }
            else if (monthLetter == "H")
            {
                month = "08";
                callPut = "C";
            }
            else if (monthLetter == "I")
            {
                month = "09";
                callPut = "C";
            }
            else if (monthLetter == "J")
            {
                month = "10";
                callPut = "C";
            }
            else if (monthLetter == "K")
            {
                month = "11";
                callPut = "C";
            }
            else if (monthLetter == "L")
            {
                month = "12";
                callPut = "C";
            }
            else if (monthLetter == "M")
            {
                month = "01";
                callPut = "P";
            }
            else if (monthLetter == "N")
            {
                month = "02";
                callPut = "P";
            }
            else if (monthLetter == "O")
            {
                month = "03";
                callPut = "P";
            }
            else if (monthLetter == "P")
            {
                month = "04";
                callPut = "P";
            }
            else if (monthLetter == "Q")
            {
                month = "05";
                callPut = "P";
            }
            else if (monthLetter == "R")
            {
                month = "06";
                callPut = "P";
            }
            else if (monthLetter == "S")
            {
                month = "07";
                callPut = "P";
            }
            else if (monthLetter == "T")
            {
                month = "08";
                callPut = "P";
            }
            else if (monthLetter == "U")
            {
                month = "09";
                callPut = "P";
            }
            else if (monthLetter == "V")
            {
                month = "10";
                callPut = "P";
            }
            else if (monthLetter == "W")
            {
                month = "11";
                callPut = "P";
            }
            else if (monthLetter == "X")
            {
                month = "12";
                callPut = "P";
            }
        }
        /// <summary>
        /// Maps months 1 to 12 to letters A to L, the call-month letters also decoded above. Any
        /// other value returns an empty string, so the built code is simply one character shorter.
        /// </summary>
        public string ConvertMonth2Eng(int month)
        {
            string result = "";
            if (month == 1)
            {
                result = "A";
            }
            else if (month == 2)
            {
                result = "B";
            }
            else if (month == 3)
            {
                result = "C";
            }
            else if (month == 4)
            {
                result = "D";
            }
            else if (month == 5)
            {
                result = "E";
            }
            else if (month == 6)
            {
                result = "F";
            }
            else if (month == 7)
            {
                result = "G";
            }
            else if (month == 8)
            {
                result = "H";
            }
            else if (month == 9)
            {
                result = "I";
            }
            else if (month == 10)
            {
                result = "J";
            }
            else if (month == 11)
            {
                result = "K";
            }
            else if (month == 12)
            {
                result = "L";
            }

            return result;
        }

        
        /// <summary>
        /// Treats the input as microseconds since the Unix epoch: one microsecond is 10 ticks. For
        /// example, "1000000" adds 10,000,000 ticks, which is one second after the epoch, before
        /// conversion to local time.
        /// </summary>
        public DateTime UnixTimestampToDateTime(string timeStamp)
        {
            // The TryParse result is ignored; unparsable text leaves the value at 0 and yields the
            // epoch in local time.
            double.TryParse(timeStamp, out var unixTimeStamp);
            DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            long ticksPerMicrosecond = 10;
            long ticks = (long)(unixTimeStamp * ticksPerMicrosecond);
            return startTime.AddTicks(ticks).ToLocalTime();
        }
        /// <summary>
        /// Raises a plain "ShowMessage" action only when there are subscribers, so a message sent
        /// with no subscribers is dropped.
        /// </summary>
        void ShowMsg(string msg)
        {
            if (OnActionMessage != null)
            {
                ActionMessagePacket packet = new ActionMessagePacket();
                packet.Action = "ShowMessage";
                packet.Message = msg;
                OnActionMessage(this, packet);
            }
        }

        //期貨下單
        public FutOptOrderResponse SendOption(bool isAsync, string SymbolCode, string BuySell, string EntrustPrice, int Qty, string BuySellName, string EntrustType, string EntrustNewClose, string CommType, string myOrderSeqNo)
        {
            // The account check comes first, so nothing is sent without a selected account.
            if (this.UseAccount == null)
                throw new System.Exception("未設定使用帳號");
            FubonNeo.Sdk.FutOptMarketType marketType = FubonNeo.Sdk.FutOptMarketType.Option;
            // The time is encoded as an int HHmm, for example 9:30 becomes 930. Between 845 and
            // 1345 inclusive the day-session Option market is used; otherwise the night market is
            // used. At 14:00, 1400 is greater than 1345, so OptionNight is chosen.
            int nowHourMin = Convert.ToInt32(DateTime.Now.ToString("HHmm"));
            if (nowHourMin >= 845 && nowHourMin <= 1345)
            {
                // A CommType without "Option" keeps the default Option market in either session.
                if (CommType.IndexOf("Option") > -1)
                {
                    marketType = FutOptMarketType.Option;
                }
            }
            else
            {
                if (CommType.IndexOf("Option") > -1)
                {
                    marketType = FutOptMarketType.OptionNight;
                }
            }
            FutOptOrderType orderType = FutOptOrderType.New;
            //新倉結倉判斷
            if (EntrustNewClose == TradeEnums.TradeActionEnum.New.ToString())
            {
                orderType = FutOptOrderType.New;
            }
            else if (EntrustNewClose == TradeEnums.TradeActionEnum.Close.ToString())
            {
                orderType = FutOptOrderType.Close;
            }
            // IOC is both the default and the fallback for an unrecognised EntrustType.
            TimeInForce timeInForce = TimeInForce.IOC;
            if (EntrustType == "IOC")
            {
                timeInForce = TimeInForce.IOC;
            }else if (EntrustType == "ROD")
            {
                timeInForce = TimeInForce.ROD;
            }
            else if (EntrustType == "FOK")
            {
                timeInForce = TimeInForce.FOK;
            }
            // Only the exact string "Buy" maps to a buy; any other value sells. The second-leg
            // side and symbol are null for a single-leg order, and the price type is always Limit,
            // with EntrustPrice passed as text.
            var orderObj = new FubonNeo.Sdk.FutOptOrder(BuySell=="Buy"?BsAction.Buy:BsAction.Sell,
                SymbolCode,
                null,
                null,
                EntrustPrice,
                Qty,
                marketType,
                FutOptPriceType.Limit,
                timeInForce,
                orderType,
                myOrderSeqNo);
            // isAsync is passed through; the returned response is the SDK's result, and later
            // status arrives through the callbacks below.
            return sdk.FutOpt.PlaceOrder(this.UseAccount, orderObj, isAsync);
        }
        /// <summary>
        /// Two-leg version of SendOption that places both legs in one FutOptOrder under a single
        /// price and quantity. The market and new/close logic match the single-leg method.
        /// </summary>
        public FutOptOrderResponse SendOptionDuplex(bool isAsync, string SymbolCode, string SymbolCode2, string BuySell, string BuySell2, string EntrustPrice, int Qty, string BuySellName, string EntrustType, string EntrustNewClose, string CommType, string myOrderSeqNo)
        {
            if (this.UseAccount == null)
                throw new System.Exception("未設定使用帳號");
            FubonNeo.Sdk.FutOptMarketType marketType = FubonNeo.Sdk.FutOptMarketType.Option;
            int nowHourMin = Convert.ToInt32(DateTime.Now.ToString("HHmm"));
            if (nowHourMin >= 845 && nowHourMin <= 1345)
            {
                if (CommType.IndexOf("Option") > -1)
                {
                    marketType = FutOptMarketType.Option;
                }
            }
            else
            {
                if (CommType.IndexOf("Option") > -1)
                {
                    marketType = FutOptMarketType.OptionNight;
                }
            }
            TimeInForce timeInForce = TimeInForce.IOC;
            // Only IOC and ROD are matched here; any other value, FOK included, keeps IOC.
            if (EntrustType == "IOC")
            {
                timeInForce = TimeInForce.IOC;
            }else if (EntrustType == "ROD")
            {
                timeInForce = TimeInForce.ROD;
            }
            FutOptOrderType orderType = FutOptOrderType.New;
            //新倉結倉判斷
            if (EntrustNewClose == TradeEnums.TradeActionEnum.New.ToString())
            {
                orderType = FutOptOrderType.New;
            }
            else if (EntrustNewClose == TradeEnums.TradeActionEnum.Close.ToString())
            {
                orderType = FutOptOrderType.Close;
            }
            // Each leg gets its own side. Exactly "Buy" buys, and anything else sells.
            var orderObj = new FubonNeo.Sdk.FutOptOrder(BuySell == "Buy" ? BsAction.Buy : BsAction.Sell,
                SymbolCode,
                BuySell2 == "Buy" ? BsAction.Buy : BsAction.Sell,
                SymbolCode2,
                EntrustPrice,
                Qty,
                marketType,
                FutOptPriceType.Limit,
                timeInForce,
                orderType,
                myOrderSeqNo);
            return sdk.FutOpt.PlaceOrder(this.UseAccount, orderObj, isAsync);
        }
        /// <summary>
        /// Queries hybrid positions for the selected account and maps option positions into
        /// OpenPositionModel, for spreads and single legs alike. It returns an empty list when the
        /// query returns null, fails or has no data.
        /// </summary>
        public List<OpenPositionModel> GetOpenPosition()
        {
            if (UseAccount == null)
                throw new System.Exception("未設定使用帳號");
            List<OpenPositionModel> openPositions = new List<OpenPositionModel>();
            var result = sdk.FutOptAccounting.QueryHybridPosition(UseAccount);
            // The raw result is serialized and sent as a "GetOpenPosition" action before success
            // is checked, so subscribers also see failed responses.
            var resultJson = JsonConvert.SerializeObject(result);
            if (this.OnActionMessage != null)
            {
                ActionMessagePacket actionMsg = new ActionMessagePacket();
                actionMsg.Action = "GetOpenPosition";
                actionMsg.Message = resultJson;
                this.OnActionMessage(this, actionMsg);
            }
            if (result != null)
            {
                if (result.isSuccess && result.data != null)
                {
                    foreach(var info in result.data)
                    {
                        OpenPositionModel openPositionModel = new OpenPositionModel();
                        // The account is the branch number followed by the account number, the
                        // same form used in the trade replies below.
                        openPositionModel.FutureAcct = info.branchNo + info.account;
                        openPositionModel.TradeStatus = "成交";
                        // Only positionKind 2 is mapped; other kinds keep just the account and
                        // status fields before the filter at the end.
                        if (info.positionKind == 2)
                        {
                            //複式單
                            if (info.isSpread)
                            {
                                openPositionModel.CommType = TradeCommTypeEnum.OptionDuplex.ToString();
                                if (info.spreads != null)
                                {
                                    // A spread must have exactly two legs. Any other count throws
                                    // and ends the whole query, not only this entry.
                                    if (info.spreads.Count != 2)
                                        throw new System.Exception("複式單未包含兩筆部位資料");
                                    var spreads = info.spreads;
                                    string callPutName = "";
                                    if (spreads[0].callPut == FubonNeo.Sdk.CallPut.Call)
                                    {
                                        //Call價差 
                                        callPutName = CallPutEnum.Call.ToString();
                                        // A call spread whose first leg has the higher strike,
                                        // sold, with the second leg bought is labelled bullish;
                                        // the reverse sides are labelled bearish. Other strike
                                        // orders or side pairs leave BuySellName unset.
                                        if (spreads[0].strikePrice > spreads[1].strikePrice && spreads[0].buySell == BsAction.Sell && spreads[1].buySell == BsAction.Buy)
                                        {
                                            openPositionModel.BuySellName = "Call 多頭價差";
                                        }
                                        else if(spreads[0].strikePrice > spreads[1].strikePrice && spreads[0].buySell == BsAction.Buy && spreads[1].buySell == BsAction.Sell)
                                        {
                                            openPositionModel.BuySellName = "Call 空頭價差";
                                        }
                                    }
                                    else if (spreads[0].callPut == FubonNeo.Sdk.CallPut.Put)
                                    {
                                        //Put 價差
                                        callPutName = CallPutEnum.Put.ToString();
                                        // For puts, the first leg must have the lower strike:
                                        // bought then sold is bullish, and sold then bought is
                                        // bearish.
                                        if (spreads[0].strikePrice < spreads[1].strikePrice && spreads[0].buySell == BsAction.Buy && spreads[1].buySell == BsAction.Sell)
                                        {
                                            openPositionModel.BuySellName = "Put 多頭價差";
                                        }
                                        else if (spreads[0].strikePrice < spreads[1].strikePrice && spreads[0].buySell == BsAction.Sell && spreads[1].buySell == BsAction.Buy)
                                        {
                                            openPositionModel.BuySellName = "Put 空頭價差";
                                        }
                                    }
                                    // Both leg codes reuse the first leg's month/year code, so the
                                    // two legs are assumed to share an expiry.
                                    var monthYearCode = SymbolBusiness.ConvertYyyyMmToCallPutEngYear(spreads[0].expiryDate, callPutName);
                                    openPositionModel.OptionProduct = spreads[0].symbol;
                                    openPositionModel.SymbolCode = spreads[0].symbol + spreads[0].strikePrice.ToString() + monthYearCode;
                                    openPositionModel.BuySell = spreads[0].buySell.ToString();
                                    openPositionModel.StrikePrice = Convert.ToInt32(spreads[0].strikePrice);
                                    openPositionModel.SymbolCode2 = spreads[1].symbol + spreads[1].strikePrice.ToString() + monthYearCode;
                                    openPositionModel.BuySell2 = spreads[1].buySell.ToString();
                                    openPositionModel.StrikePrice2 = Convert.ToInt32(spreads[1].strikePrice);
                                    // The spread width is the absolute strike difference; strikes
                                    // 17000 and 16900 give 100.
                                    openPositionModel.SpreadPoint = Convert.ToInt32(Math.Abs(Convert.ToDouble(spreads[0].strikePrice - spreads[1].strikePrice)));
                                    openPositionModel.Qty = Convert.ToInt32(info.origLots);
                                    // The spread price is the absolute difference of the leg
                                    // prices, rounded to one decimal; for example, 85.0 and 40.5
                                    // give 44.5.
                                    openPositionModel.TradePrice = Math.Round(Math.Abs(Convert.ToDouble(spreads[0].price - spreads[1].price )),1);
                                }                       
                            }
                            //一般單
                            else
                            {
                                openPositionModel.CommType = TradeCommTypeEnum.Option.ToString();
                                openPositionModel.OptionProduct = info.symbol;
                                string callPutName = "";
                                if (info.callPut == FubonNeo.Sdk.CallPut.Call)
                                {
                                    callPutName = CallPutEnum.Call.ToString();
                                }
                                else if (info.callPut == FubonNeo.Sdk.CallPut.Put)
                                {
                                    callPutName = CallPutEnum.Put.ToString();
                                }
                                var monthYearCode = SymbolBusiness.ConvertYyyyMmToCallPutEngYear(info.expiryDate, callPutName);
                                // The code is the product symbol, then the strike, then the
                                // month/year code built from the expiry and call/put name.
                                openPositionModel.SymbolCode = info.symbol + info.strikePrice.ToString() + monthYearCode;
                                openPositionModel.BuySell = info.buySell.ToString();
                                openPositionModel.StrikePrice = Convert.ToInt32(info.strikePrice);
                                openPositionModel.Qty = Convert.ToInt32(info.origLots);
                                openPositionModel.TradePrice = Math.Round(Convert.ToDouble(info.price),1);
                                // For example, "Buy Call". If callPut is neither Call nor Put, the
                                // name ends with a trailing space and an empty call/put part.
                                openPositionModel.BuySellName = info.buySell.ToString() + " " + callPutName;
                            }
                        }
                        // Entries whose BuySellName equals the empty string are left out of the
                        // result.
                        if (openPositionModel.BuySellName != "")
                        {
                            openPositions.Add(openPositionModel);
                        }
                    }                    
                }
            }
            return openPositions;
        }
        /// <summary>
        /// SDK callback for new-order reports. Only functionType 10 with an order number becomes a
        /// "placed" TradeReplyModel, yet every non-null report is also forwarded as a trade
        /// message.
        /// </summary>
        public void OnFutoptOrder(string code, FutOptOrderResult data)
        {
            if (data == null) return;
            string dataStr = data.ToString();
            if (data.functionType == 10 && data.orderNo != null)
            {            
                if (OnTradeReply != null)
                {
                    TradeReplyModel model = new TradeReplyModel();
                    model.orderNo = data.orderNo;
                    model.futureAcct = data.branchNo + data.account;
                    // The date and last time are joined with a space and parsed with
                    // Convert.ToDateTime, which throws if the combined text is not a valid
                    // date-time.
                    model.tradeTime = Convert.ToDateTime(data.date + " " + data.lastTime);
                    model.tradeStatus = "委託";
                    model.tradeMsg = data.errorMessage;
                    // userDef carries back the myOrderSeqNo given when the order was placed, which
                    // lets a subscriber match a reply to its request; null becomes an empty
                    // string.
                    model.myOrderSeqNo = StrUtil.CheckNull(data.userDef, "");
                    OnTradeReply(this, model);
                }   
            }
            if (OnActionMessage != null)
            {
                ActionMessagePacket msg = new ActionMessagePacket();
                msg.Action = "ShowTradeMessage";
                msg.Message = "訂閱委託回報 " + code + " " + dataStr;
                OnActionMessage(this, msg);
            }
        }
        public void OnFutoptOrderChanged(string code, FutOptOrderResult data)
        {
            //帳號任何一筆【改價/改量/刪單】委託回報或成交回報時觸發
            if (data == null) return;
            string dataStr = data.ToString();
            // Only functionType 30 is reported, as a deletion; other change types raise no event
            // at all, not even the trade message.
            if (data.functionType == 30 && data.orderNo != null)
            {
                if (OnTradeReply != null)
                {
                    TradeReplyModel model = new TradeReplyModel();
                    model.orderNo = data.orderNo;
                    model.futureAcct = data.branchNo + data.account;
                    model.tradeTime = Convert.ToDateTime(data.date + " " + data.lastTime);
                    model.tradeStatus = "刪單";
                    model.tradeMsg = data.errorMessage;
                    model.myOrderSeqNo = StrUtil.CheckNull(data.userDef, "");
                    OnTradeReply(this, model);
                }
                if (OnActionMessage != null)
                {
                    ActionMessagePacket msg = new ActionMessagePacket();
                    msg.Action = "ShowTradeMessage";
                    msg.Message = "訂閱改價/改量/刪單回報 " + code + " " + dataStr;
                    OnActionMessage(this, msg);
                }
            }
        }
        /// <summary>
        /// Each non-null fill becomes a "filled" reply carrying the average fill price, followed by
        /// a trade message with the raw data.
        /// </summary>
        public void OnFutoptFilled(string code, FutOptFilledData data)
        {
            //帳號任何一筆【成交】事件觸發 
            if (data == null) return;
            if (OnTradeReply != null)
            {
                TradeReplyModel model = new TradeReplyModel();
                model.orderNo = StrUtil.CheckNull(data.orderNo, "");
                model.futureAcct = data.branchNo + data.account;
                // Uses filledTime rather than lastTime; an unparsable value throws as in the order
                // handlers.
                model.tradeTime = Convert.ToDateTime(data.date + " " + data.filledTime);
                model.tradeStatus = "成交";
                model.tradePrice = data.filledAvgPrice;
                model.myOrderSeqNo = StrUtil.CheckNull(data.userDef, "");
                OnTradeReply(this, model);
            }
            if (OnActionMessage != null)
            {
                string msgStr = data.ToString();
                ActionMessagePacket actionMessage = new ActionMessagePacket();
                actionMessage.Action = "ShowTradeMessage";
                actionMessage.Message = "訂閱成交回報 " + code + " " + msgStr;
                OnActionMessage(this, actionMessage);
            }
        }
        /// <summary>
        /// Forwards SDK connection and status events as trade messages; a null data string is
        /// dropped.
        /// </summary>
        public void OnEvent(string code, string data)
        {
            if (data != null)
            {
                if (this.OnActionMessage != null)
                {
                    ActionMessagePacket packet = new ActionMessagePacket();
                    packet.Action = "ShowTradeMessage";
                    packet.Message = "OnEvent " +code+ " "+ data;
                    OnActionMessage(this, packet);
                }
            }
        }
        /// <summary>
        /// Securities fill callback: it only writes to the console and raises none of this class's
        /// events.
        /// </summary>
        public void OnFilled(string code, FubonNeo.Sdk.FilledData data)
        {
            if (data != null)
            {
                string dataStr = data.ToString();
                Console.WriteLine(code);
                Console.WriteLine("Filled" + dataStr);
            }
        }
    }
}
