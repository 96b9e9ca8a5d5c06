using System.Collections.Generic;
using System.Dynamic;
using System.Text;
using JalbeBex.Base;
using JalbeBex.DB;
using Newtonsoft.Json;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        public List<T> SelectOption21<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder csbSql = new StringBuilder();

            csbSql.Append("SELECT " + SelectTop + " M.* ");
            csbSql.Append("FROM Option21 M ");
            csbSql.Append("WHERE 1=1 ");

            StringBuilder csbWhere = new StringBuilder();
            dynamic dberWhere = new ExpandoObject();

            GenWhere(csbWhere, dberWhere, "M.Exchange", "=", Exchange);
            GenWhere(csbWhere, dberWhere, "M.AssetType", "=", AssetType);
            GenWhere(csbWhere, dberWhere, "M.SymbolCode", "=", SymbolCode);
            GenWhere(csbWhere, dberWhere, "M.RecordDatetime", "=", RecordDatetime);
            GenWhere(csbWhere, dberWhere, "M.RecordDatetime", ">=", RecordDatetime_S);
            GenWhere(csbWhere, dberWhere, "M.RecordDatetime", "<=", RecordDatetime_E);
            GenWhere(csbWhere, dberWhere, "CONVERT(VARCHAR(12), M.RecordDatetime, 108)", "=", Record_Time);

            csbSql.Append(csbWhere);

            if (OrderBy is not null)
            {
                csbSql.Append("ORDER BY " + OrderBy);
            }
            else
            {
                csbSql.Append("ORDER BY Exchange,AssetType,SymbolCode,RecordDatetime");
            }

            List<T> lstDbe;
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                string strKey = $"{logUtil.GetCurrentMethodName()};{csbSql.ToString()};" + JsonConvert.SerializeObject(dberWhere);
                if (appCache.IsSet(strKey))
                {
                    lstDbe = (List<T>)appCache.Get(strKey);
                }
                else
                {
                    lstDbe = dbManager.GetDataEntity<T>(csbSql.ToString(), dberWhere, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(strKey, lstDbe, CacheExpiration, CacheTime);
                }
            }
            else
            {
                lstDbe = dbManager.GetDataEntity<T>(csbSql.ToString(), dberWhere, PageNo, PageSize, ref TotalRowCount);
            }

            ResetColumn();

            return lstDbe;
        }
    }
}
