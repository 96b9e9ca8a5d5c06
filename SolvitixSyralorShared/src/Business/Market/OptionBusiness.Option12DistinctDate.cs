/*
 * Lists the distinct announcement dates in Option12, newest first, narrowed by whichever filter
 * properties are set on this business object. The SQL text and a dynamic parameter object are
 * built together, so the condition builder and parameters stay in step. For unpaged queries with a
 * positive CacheTime, the result comes from appCache when present, or is fetched and stored there.
 * ResetColumn runs on every path before returning.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalbeBex.Base;
using Newtonsoft.Json;
using Microsoft.Extensions.Configuration;
using JalbeBex.DB;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {




        /// <summary>
        ///     本函式進行選擇權不重複日期的查詢。
        ///     資料表名稱：Option12
        /// </summary>
        /// <returns>回應PG動態資料列表   [型別]List []</returns>
        public List<T> SelectOptionDistinctDate<T>()
        {
            //'程式進入點，標記函式
            this.logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());


            StringBuilder strSQL = new StringBuilder();

            // SQL Server style 111 formats the date as yyyy/mm/dd, so DISTINCT removes repeated
            // days even when the times differ.
            strSQL.Append("SELECT DISTINCT CONVERT(varchar(12) , AnnoDate, 111 ) AS AnnoDate ");
            strSQL.Append("FROM Option12 M ");
            // The always-true clause gives the appended conditions a WHERE clause to follow.
            strSQL.Append("WHERE 1=1 ");


            //-------------------
            // '查詢條件
            //-------------------
            StringBuilder strCondition = new StringBuilder();
            // The same parameter object goes to the database call and into the cache key.
            dynamic objParm = new System.Dynamic.ExpandoObject();


            GenWhere(strCondition, objParm, "M.Exchange", "=", this.Exchange);
            GenWhere(strCondition, objParm, "M.AssetType", "=", this.AssetType);
            GenWhere(strCondition, objParm, "M.SymbolCode", "=", this.SymbolCode);
            GenWhere(strCondition, objParm, "M.AnnoDate", "=", this.AnnoDate);
            // This lower bound can combine with the exact AnnoDate match above.
            GenWhere(strCondition, objParm, "M.AnnoDate", ">=", this.AnnoDate_S);
            GenWhere(strCondition, objParm, "M.ContractMonthWeek", "=", this.ContractMonthWeek);
            GenWhere(strCondition, objParm, "M.StrikePrice", "=", this.StrikePrice);
            // The ORDER BY below sorts the formatted text, which is still chronological because
            // yyyy/mm/dd is zero-padded and year-first.
            GenWhere(strCondition, objParm, "M.CallPut", "=", this.CallPut);


            //' 將 strSQL 及 strCondition 組合
            strSQL.Append(strCondition);

            //--------------------
            // '排序條件
            //--------------------
            strSQL.Append("ORDER BY AnnoDate desc");



            //---------------
            //' 查詢 SQL
            //---------------
            List<T> dataList;
            // Caching applies only when results are unpaged. For example, PageSize 20 always
            // queries the database.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                //'建立Cache的KEY
                string cacheKey = logUtil.GetCurrentMethodName() + ";" + strSQL.ToString() + ";"
                                + JsonConvert.SerializeObject(objParm);

                //' Cache中是否已有資料
                if (appCache.IsSet(cacheKey))
                {
                    //Cache中已有資料
                    dataList = (List<T>)appCache.Get(cacheKey);
                }
                else
                {
                    //' Cache中不存在需撈取資料
                    dataList = dbManager.GetDataEntity<T>(strSQL.ToString(), objParm, this.PageNo, this.PageSize, ref TotalRowCount);

                    //'先將資料置入Cache中
                    appCache.Set(cacheKey, dataList, CacheExpiration, CacheTime);
                }
            }
            else
            {
                // This is the same query used on a cache miss.
                dataList = dbManager.GetDataEntity<T>(strSQL.ToString(), objParm, this.PageNo, this.PageSize, ref TotalRowCount);
            }


            //將頁面的欄位重置
            ResetColumn();

            // The filters have already been cleared here, whichever branch filled the list.
            return dataList;

        }


    }
}
