/*
 * Static database helpers for the API layer. They cover goods lookups by SKU through temporary
 * tables, option reads from fn_GetOptionValue, ErpOptions and GYAPIOption, customer account and
 * price-type lookups, price checks and price calculation through p_GetGoodsUnitPrice, API call
 * logging, and loading of Qimen credentials. Most methods open their own SQLHelper.
 * GetGoodsUnitPrice instead works on the caller's helper, so the temporary tables it creates and
 * reads stay on one helper. The two-argument GetGoodsInfoBySkus calls GetAccountDpPriceType to
 * pick a customer price.
 */
using ComradeSoft.SqlClient;
using ECApi.Base.Entity;
using System;
using System.Linq;
using System.Text;
using System.Data;
using ComradeSoft.Common;

namespace ECApi.Base
{
    public class ECApiUtils
    {

        /// <summary>
        /// 取货品对应吉客印数据
        /// </summary>
        /// <param name="Skus">,分割</param>
        /// <returns></returns>
        public static DataTable GetGoodsInfoBySkus(string Skus)
        {
            var dtResult = new DataTable();
            var sbStr = new StringBuilder();

            #region 取单据资料
            // The temporary SKU table is created and queried inside the same callback, so the
            // query runs on the helper that created the table.
            SQLHelper.TryOpenUnCommitted(sqlHelper =>
            {
                //先转条码临时表
                var strBarCodeTable = sqlHelper.CreateTmpTableByString(Skus);

                sbStr.Length = 0;
                sbStr.AppendLine("SELECT A.*,G.UnitPrice FROM vGyErpBarCode A");
                sbStr.AppendLine("JOIN ErpGoods G ON A.GoodsId = G.GoodsId");
                // EXISTS is a semi-join, so a SKU listed twice in the input does not duplicate
                // result rows. The inner join to ErpGoods drops barcodes that have no goods row.
                // If nothing matches, an empty table is returned.
                sbStr.AppendLine("WHERE EXISTS(SELECT 1 FROM " + strBarCodeTable + " T WHERE A.GYSku_code = T.Id)");
                dtResult = sqlHelper.ExecuteDataTable(sbStr.ToString());

            });

            #endregion

            return dtResult;
        }

        /// <summary>
        /// 取货品对应吉客印数据
        /// </summary>
        /// <param name="Skus">,分割</param>
        /// <param name="CustomerId">存在则取成本价</param>
        /// <returns></returns>
        public static DataTable GetGoodsInfoBySkus(string Skus, string CustomerId)
        {
            var dtResult = new DataTable();
            var sbStr = new StringBuilder();

            #region 取单据资料
            SQLHelper.TryOpenUnCommitted(sqlHelper =>
            {
                //先转条码临时表
                var strBarCodeTable = sqlHelper.CreateTmpTableByString(Skus);
                // A second temporary table holds the results, so the customer price can be updated
                // in place before the final select.
                var sTable = sqlHelper.GetTempTable();
                
                sbStr.Length = 0;
                // JUnitPrice starts as a copy of UnitPrice. This makes it the fallback when no
                // customer price applies.
                sbStr.AppendLine("SELECT A.*,G.UnitPrice,G.UnitPrice AS JUnitPrice INTO " + sTable + " FROM vGyErpBarCode A");
                sbStr.AppendLine("JOIN ErpGoods G ON A.GoodsId = G.GoodsId");
                sbStr.AppendLine("WHERE EXISTS(SELECT 1 FROM " + strBarCodeTable + " T WHERE A.GYSku_code = T.Id)");

                // When a customer is given, JUnitPrice is replaced by that goods' price for the
                // customer's DpPriceType. For example, with UnitPrice 100 and a price-type row of
                // 80, JUnitPrice becomes 80. Goods with no row for that price type keep 100.
                if (!string.IsNullOrWhiteSpace(CustomerId))
                {
                    // The price type is read through a separate SQLHelper opened inside this
                    // callback.
                    int iPriceType = GetAccountDpPriceType(CustomerId);
                    sbStr.AppendLine("UPDATE " + sTable + " SET JUnitPrice = PT.UnitPrice");
                    sbStr.AppendLine("FROM " + sTable + " A");
                    sbStr.AppendLine("JOIN dbo.ErpGoodsPriceType PT ON PT.GoodsId = A.GoodsId AND PT.PriceId = "+ iPriceType.ToString());
                }


                // The insert, the optional update and this select are sent as one batch. The
                // returned table is the result of this final select.
                sbStr.AppendLine("SELECT * FROM " + sTable );
                dtResult = sqlHelper.ExecuteDataTable(sbStr.ToString());

            });

            #endregion

            return dtResult;

            
        }

        /// <summary>
        /// 检查条码对应货品信息
        /// </summary>
        /// <param name="dtSkuData"></param>
        public static void CheckGoodsInfo(DataTable dtSkuData)
        {
            // Expects the goods table from the SKU lookups and throws if it is null or has no
            // rows.
            if (dtSkuData == null || dtSkuData.Rows.Count == 0)
            {
                throw new Exception("找不到货品信息");
            }

            // Rows with a null BarCode count as unmatched goods. DataTable.Select returns an empty
            // array, not null, when no rows match.
            var drError = dtSkuData.Select("BarCode IS NULL");
            if (drError != null && drError.Length > 0)
            {
                var strErrorMessage = DataTableExtensions.CopyToDataTable(drError).Comrade_Join("GoodsNo");

                // The error is thrown only if the GoodsNo text from the failing rows is non-blank.
                // Unmatched rows whose GoodsNo is blank therefore pass silently.
                if (!string.IsNullOrWhiteSpace(strErrorMessage))
                {
                    throw new Exception("存在未对应货品信息：" + strErrorMessage);
                }
            }
        }

        /// <summary>
        /// Writes one row to GYAPILog per API call, using a new SQLHelper for each call.
        /// </summary>
        public static void SaveLog(string ApiName, string BillId, string RequstBody, string ResponseBody, bool IsSuccee, string ExceptionMsg, long BranchId)
        {
            // Both RequstTime and ResponseTime take the server's GETDATE() at insert time, so they
            // record when the log was written, not how long the call took.
            string sql = @"INSERT INTO dbo.GYAPILog(ApiName,BillId ,RequstBody,RequstTime ,ResponseBody ,ResponseTime ,IsSuccee ,ExceptionMsg ,BranchId) 
                                        VALUES (@ApiName ,@BillId ,@RequstBody,GETDATE() ,@ResponseBody ,GETDATE()  ,@IsSuccee ,@ExceptionMsg ,@BranchId)";
            var para = new SqlParameterList();
            para.Add("ApiName", ApiName);
            // A null BillId is stored as an empty string. The other arguments are passed through
            // unchanged.
            para.Add("BillId", BillId==null?"":BillId);
            para.Add("RequstBody", RequstBody);
            para.Add("ResponseBody", ResponseBody);
            para.Add("IsSuccee", IsSuccee);
            para.Add("ExceptionMsg", ExceptionMsg);
            para.Add("BranchId", BranchId);
            new SQLHelper().ExecuteNonQuery(sql, para);
        }

        /// <summary>
        /// 明细序号 = 单据编号 + 序号补零
        /// </summary>
        /// <returns></returns>
        public static string GetBillGoodsId(string BillId,int Index)
        {
            // Pads the index to at least six digits and appends it to the bill id. For example,
            // BillId "SO001" with Index 7 gives "SO001000007". PadLeft never truncates, so an
            // index of 1234567 adds seven digits.
            return BillId + Index.ToString().PadLeft(6, '0');
        }

        /// <summary>
        /// 跟据分公司ID读取参数（1级分公司）
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="BranchId"></param>
        /// <returns></returns>
        public static string GetOptionByBranchId(string strName, long BranchId)
        {
            var sbStr = new StringBuilder();
            sbStr.Length = 0;
            // The option value comes from the database function fn_GetOptionValue for this name
            // and branch. A null name is sent as an empty string, and the branch id is sent as
            // text.
            sbStr.AppendLine("SELECT dbo.fn_GetOptionValue(@Name,@BranchId)");
            object result = new SQLHelper().ExecuteScalar(sbStr.ToString(), new { Name = strName ?? "", BranchId = BranchId.ToString() });
            // An empty string is returned when the function yields nothing convertible.
            return DataConverter.ToString(result,"");
        }

        /// <summary>
        /// 跟据分公司ID读取参数（1级分公司）
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="BranchId"></param>
        /// <returns></returns>
        public static int GetOptionIntByBranchId(string strName, long BranchId)
        {
            var sbStr = new StringBuilder();
            sbStr.Length = 0;
            sbStr.AppendLine("SELECT dbo.fn_GetOptionValue(@Name,@BranchId)");
            object result = new SQLHelper().ExecuteScalar(sbStr.ToString(), new { Name = strName ?? "", BranchId = BranchId.ToString() });
            // Same lookup as GetOptionByBranchId, but the result is converted to int with 0 as the
            // default.
            return DataConverter.ToInt(result,0);
        }

        /// <summary>
        /// 跟据分公司ID读取参数（1级分公司）
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="BranchId"></param>
        /// <returns></returns>
        public static bool GetOptionBoolByBranchId(string strName, long BranchId)
        {
            var sbStr = new StringBuilder();
            sbStr.Length = 0;
            sbStr.AppendLine("SELECT dbo.fn_GetOptionValue(@Name,@BranchId)");
            // Same lookup again, but the result is converted to bool by ExecuteScalar_Bool.
            return new SQLHelper().ExecuteScalar_Bool(sbStr.ToString(), new { Name = strName ?? "", BranchId = BranchId.ToString() });
        }

        public static bool GetOptionBoolByFirstValue(string strName)
        {
            // Ignores branches and reads the first non-empty Data for the name from ErpOptions.
            // With several such rows and no ORDER BY, which row is read is not fixed.
            string sql = "SELECT Data FROM ErpOptions WHERE Name=@Name AND ISNULL(Data,'') <> '' ";
            object result = new SQLHelper().ExecuteScalar(sql, new { Name = strName ?? "" });
            return DataConverter.ToBool(result);
        }

        /// <summary>
        /// 通过往来单位Id获取往来单位对象
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        public static string GetAccountType(string CustomerId)
        {
            // Follows the customer's AccountId to its settlement account and returns that
            // account's AccountType.
            string strSql = @"SELECT B.AccountType FROM dbo.ErpCustomer A WITH(NOLOCK) 
                            JOIN dbo.ErpFnSettlementAccount B WITH(NOLOCK) ON B.AccountId = A.AccountId 
                            WHERE CustomerId = @CustomerId";

            return new SQLHelper().ExecuteScalar_String(strSql, new { CustomerId = CustomerId });
        }

        /// <summary>
        /// 通过仓库ID取分公司
        /// </summary>
        /// <param name="WarehouseId"></param>
        /// <returns></returns>
        public static int GetBranchIdByWarehouseId(string WarehouseId)
        {
            string strSql = @"SELECT BranchId FROM dbo.ErpWarehouse A WITH(NOLOCK) 
                            WHERE WarehouseId = @WarehouseId";

            // Returns int, although branch ids elsewhere in this class are long.
            return new SQLHelper().ExecuteScalar_Int(strSql, new { WarehouseId=WarehouseId });
        }

        /// <summary>
        /// 跟据分公司ID读取参数（1级分公司）
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="BranchId">往0级分公司</param>
        /// <returns></returns>
        public static bool GetGyOptionBoolByBranchId(string strName, long BranchId)
        {
            var sbStr = new StringBuilder();
            sbStr.Length = 0;
            // Always filters by BranchId, including when it is 0. The string and int variants
            // below drop the filter when BranchId is 0.
            sbStr.AppendLine("SELECT Data FROM GYAPIOption WHERE Name = @Name AND BranchId = @BranchId");
            return new SQLHelper().ExecuteScalar_Bool(sbStr.ToString(),new { @Name = strName, @BranchId = BranchId });
        }

        /// <summary>
        /// 跟据分公司ID读取参数（1级分公司）
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="BranchId">0级分公司</param>
        /// <returns></returns>
        public static string GetGyOptionByBranchId(string strName, long BranchId)
        {
            var sbStr = new StringBuilder();
            sbStr.Length = 0;
            sbStr.AppendLine("SELECT Data FROM GYAPIOption WHERE Name = @Name");
            // A BranchId of 0 means no branch filter, so the first matching row from any branch is
            // returned.
            if (BranchId != 0)
            {
                sbStr.AppendLine("AND BranchId = '" + BranchId.ToString() +"'");
            }
            return new SQLHelper().ExecuteScalar_String(sbStr.ToString(), new { @Name = strName });
        }

        /// <summary>
        /// 跟据分公司ID读取参数（1级分公司）
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="BranchId">0级分公司</param>
        /// <returns></returns>
        public static int GetGyOptionIntByBranchId(string strName, long BranchId)
        {
            var sbStr = new StringBuilder();
            sbStr.Length = 0;
            sbStr.AppendLine("SELECT Data FROM GYAPIOption WHERE Name = @Name");
            // Same rule as the string variant: 0 drops the branch filter.
            if (BranchId != 0)
            {
                sbStr.AppendLine("AND BranchId = '" + BranchId.ToString() + "'");
            }
            return new SQLHelper().ExecuteScalar_Int(sbStr.ToString(), new { @Name = strName });
        }

        #region 取价格
        /// <summary>
        /// 校验往来单位
        /// </summary>
        /// <param name="customerId"></param>
        public static void CheckGoodsUnitPrice(string customerId)
        {
            // Runs in three stages and returns silently at either of the first two. If the
            // customer has no account, or the account has no active adjustment, there is nothing
            // to check. Only when an adjustment applies does the price table for the account have
            // to exist.
            var strBuilder = new StringBuilder();

            #region 获取往来单位
            strBuilder.Clear();
            strBuilder.AppendLine("SELECT TOP 1 AccountId FROM dbo.ErpCustomer WITH(NOLOCK) WHERE CustomerId = @CustomerId");
            var accountId = DataConverter.ToString(new SQLHelper().ExecuteScalar(strBuilder.ToString(), new { CustomerId = customerId ?? "" }));
            if (string.IsNullOrEmpty(accountId))
            {
                return;
            }
            #endregion

            #region 获取往来单位商品价格调整单
            strBuilder.Clear();
            strBuilder.AppendLine("SELECT TOP 1 A.AdjustmentPriceId");
            strBuilder.AppendLine("FROM dbo.ErpGoodsAdjustmentPrice A WITH(NOLOCK)");
            strBuilder.AppendLine("INNER JOIN dbo.ErpGoodsAdjustmentPriceDetail B WITH(NOLOCK) ON B.AdjustmentPriceId = A.AdjustmentPriceId");
            strBuilder.AppendLine("WHERE   B.AccountId = @AccountId");
            // An adjustment counts only when it has CodingCode EndNode2, is completed, has been
            // executed, and the current server time falls between StartTime and EndTime inclusive.
            strBuilder.AppendLine("        AND A.CodingCode = 'EndNode2'");
            strBuilder.AppendLine("        AND A.IsCompleted = '1'");
            strBuilder.AppendLine("        AND A.ExecuteTime IS NOT NULL");
            strBuilder.AppendLine("        AND A.StartTime <= GETDATE()");
            strBuilder.AppendLine("        AND A.EndTime >= GETDATE()");
            var id = DataConverter.ToString(new SQLHelper().ExecuteScalar(strBuilder.ToString(), new { AccountId = accountId }));
            if (string.IsNullOrEmpty(id))
            {
                return;
            }
            #endregion

            // 判断临时表是否存在
            if (!new SQLHelper().CheckTable("GPA##" + accountId))
            {
                throw new Exception("当前单据价格不是最新的价格，请联系管理员生成最新价格后，刷新价格后再进行提交。");
            }
        }

        /// <summary>
        /// 跟据往来单位ID取价格类型
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        public static int GetAccountDpPriceType(string CustomerId)
        {
            // Reads DpPriceType from the customer's settlement account. GetGoodsInfoBySkus uses it
            // as the PriceId into ErpGoodsPriceType.
            string strSql = @"SELECT B.DpPriceType FROM dbo.ErpCustomer A WITH(NOLOCK) 
                            JOIN dbo.ErpFnSettlementAccount B WITH(NOLOCK) ON B.AccountId = A.AccountId 
                            WHERE CustomerId = @CustomerId";
            return new SQLHelper().ExecuteScalar_Int(strSql, new { CustomerId = CustomerId });
        }

        /// <summary>
        /// Runs p_GetGoodsUnitPrice on the caller's helper. The procedure fills a new temporary
        /// table whose name is passed as a parameter, and the table is then read back on the same
        /// helper.
        /// </summary>
        public static DataTable GetGoodsUnitPrice(string AccountId, string BillTypeCode, string GoodsId, DateTime dateNow, string GoodsTable, SQLHelper sqlHelper)
        {
            string strDataTable = sqlHelper.GetTempTable();
            StringBuilder strBuilder = new StringBuilder();
            var para = new SqlParameterList();
            strBuilder.AppendLine("EXEC p_GetGoodsUnitPrice @DataTable=@DataTable");
            para.Add("DataTable", strDataTable);
            strBuilder.AppendLine(",@BillTypeCode=@BillTypeCode");
            para.Add("BillTypeCode", BillTypeCode ?? "");
            strBuilder.AppendLine(",@AccountId=@AccountId");
            para.Add("AccountId", AccountId ?? "");
            strBuilder.AppendLine(",@DateNow=@DateNow");
            // The date is passed as yyyy-MM-dd text, so any time of day is dropped.
            para.Add("DateNow", dateNow.ToString("yyyy-MM-dd"));
            // GoodsTable takes precedence over GoodsId. When GoodsTable is non-blank, GoodsId is
            // not sent at all.
            if (!string.IsNullOrWhiteSpace(GoodsTable))
            {
                strBuilder.AppendLine(",@GoodsTable=@GoodsTable");
                para.Add("GoodsTable", GoodsTable);
            }
            else
            {
                strBuilder.AppendLine(",@GoodsId=@GoodsId");
                para.Add("GoodsId", GoodsId ?? "");
            }

            sqlHelper.ExecuteNonQuery(strBuilder.ToString(), para);

            return sqlHelper.ExecuteDataTable("SELECT * FROM " + strDataTable);

        }
        
        
        #endregion

       
        #region 奇门

        /// <summary>
        /// 取奇门依赖参数（从GYAPIOption取）
        /// </summary>
        /// <param name="BranchId"></param>
        /// <returns></returns>
        public static QimenApiInfo GetTaobaoApiInfo(long BranchId)
        {
            // Loads every GYAPIOption row for the branch in one query, then picks the six Qimen
            // keys out of the result. There is no fallback to branch 0.
            string sql = @"SELECT [Name],[Data] FROM dbo.GYAPIOption WHERE BranchId=@BranchId";
            var parm = new SqlParameterList();
            parm.Add("BranchId",BranchId);
            DataTable dt = new SQLHelper().ExecuteDataTable(sql, parm);

            var info = new QimenApiInfo();

            // The returned object is never null. Keys that are missing leave their property at its
            // default, and for a duplicated key the first row found wins.
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow[] dr = dt.Select("Name = '奇门Url'");
                if (dr != null && dr.Length > 0)
                    info.Url =  DataConverter.ToString(dr[0]["Data"]);
                dr = dt.Select("Name = '奇门AppKey'");
                if (dr != null && dr.Length > 0)
                    info.AppKey = DataConverter.ToString(dr[0]["Data"]);
                dr = dt.Select("Name = '奇门AppSecret'");
                if (dr != null && dr.Length > 0)
                    info.AppSecret = DataConverter.ToString(dr[0]["Data"]);
                dr = dt.Select("Name = '奇门SessionKey'");
                if (dr != null && dr.Length > 0)
                    info.SessionKey = DataConverter.ToString(dr[0]["Data"]);
                dr = dt.Select("Name = '奇门CustomerId'");
                if (dr != null && dr.Length > 0)
                    info.CustomerId = DataConverter.ToString(dr[0]["Data"]);
                dr = dt.Select("Name = '奇门TargetAppKey'");
                if (dr != null && dr.Length > 0)
                    info.TargetAppKey = DataConverter.ToString(dr[0]["Data"]);
            }
            return info;
        }

        #endregion
    }
}
