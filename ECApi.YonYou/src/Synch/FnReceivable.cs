/*
 * Brings customer receivable balances down from YonYou and reconciles them with local receivables.
 * Download fetches the balances over HTTP and loads them into a temp table. ProcessingData then
 * computes, per customer and sales item, the remote balance minus the local ErpFnReceivable total.
 * Each non-zero difference is passed to CreadeDownloadBill, which inserts one
 * ErpFnReceivableAdjust record for that amount through CreadeFnReceivableAdjust. Upload is not
 * offered and throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.YonYou.Entities.Response;
using System.Data;
using ECApi.YonYou.Entities.Request;
using ECApi.Base.ValueTypes;
using ComradeSoft.Common;
namespace ECApi.YonYou.Synch
{
    /// <summary>
    /// 客户应收款表
    /// </summary>
    public class FnReceivable : ISynch, ICreadeDownloadBill
    {
        /// <summary>
        /// Returns success with a table of created bills when differences exist, and success with
        /// no table when there are none. It fails when the balance list is empty, the customer has
        /// no settlement account, or a step inside the try throws. A single failed adjustment does
        /// not fail the download.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            ComradeSoft.SqlClient.SQLHelper sql = new ComradeSoft.SqlClient.SQLHelper();
            SynchResult result = new SynchResult();

            GetBalanceRequest GetBalanceREquest = new GetBalanceRequest();

            // The customer filter is optional, but the account lookup below uses the same code;
            // without a filter it searches for an empty AccountCode.
            if (synchDownload.ContainsKey("CustomerCode")) GetBalanceREquest.ccuscode = synchDownload.GetWhereItem_String("CustomerCode");

            GetBalanceREquest.BranchId = synchDownload.BranchId;
            // This call sits before the try block, so HTTP errors or a body that does not parse as
            // a list propagate out of Download instead of becoming a failed result.
            var balanceList = Utilities.RequestUtility.JsonGetData<GetBalanceResponse>(GetBalanceREquest);
            // yBillId is always left empty. billType and billId come from each created bill, or
            // are "ErrorBill" and the error text when one fails.
            DataTable resultBillTable = new DataTable();
            resultBillTable.Columns.Add("yBillId", typeof(string));
            resultBillTable.Columns.Add("billType", typeof(string));
            resultBillTable.Columns.Add("billId", typeof(string));

            try
            {
                sql.Open();
                // Auto-close is switched off right after opening, so the temp tables built next
                // stay usable across the following statements on this connection. Close is then
                // called explicitly and again in finally.
                sql.IsAutoClose = false;
                if (balanceList != null && balanceList.Count > 0)
                {
                    #region 余额数据处理
                    // The remote list is copied into a temp table whose name ProcessingData reads.
                    DataTable dt = ComradeSoft.SqlClient.EntityHelper.ConvertToDataTable<Entities.Response.GetBalanceResponse>(balanceList);
                    string ResultTemp = sql.DataTableToTempTable(dt);

                    ComradeSoft.SqlClient.SqlParameterList accountParaList = new ComradeSoft.SqlClient.SqlParameterList();
                    accountParaList.Add("AccountCode", GetBalanceREquest.ccuscode == null ? "" : GetBalanceREquest.ccuscode);
                    // The account is resolved once from the customer code. An unknown code returns
                    // a failure before any adjustment is created, and finally still closes the
                    // connection.
                    string AccountID = sql.ExecuteScalar_String("SELECT AccountId FROM ErpFnSettlementAccount WHERE AccountCode = @AccountCode", accountParaList);
                    if (string.IsNullOrWhiteSpace(AccountID))
                    {
                        result.IsSuccess = false;
                        result.errorDesc = "所查询的客户未同步到结算户口中";
                        return result;
                    }
                    //计算出需要同步到软件中的 (余额处理)
                    DataTable settleBalance = ProcessingData(sql, ResultTemp, AccountID);
                    // The connection is closed before the inserts, which go through EntityHelper
                    // rather than this SQLHelper.
                    sql.Close();
                    
                    if (settleBalance != null && settleBalance.Rows.Count > 0)
                    {
                        // Each row maps back to a GetBalanceResponse carrying the account code,
                        // the difference ye and SalesItemId that the adjustment uses.
                        List<GetBalanceResponse> listBalance = ComradeSoft.SqlClient.EntityHelper.GetListByDataTable<Entities.Response.GetBalanceResponse>(settleBalance);
                        foreach (GetBalanceResponse balanceItem in listBalance)
                        {
                            //保存单据（余额）
                            DBillData dBillData = new DBillData();
                            dBillData.BranchId = synchDownload.BranchId;
                            dBillData.objData = balanceItem;
                            // A failed item is recorded as an ErrorBill row and the loop
                            // continues. Adjustments created earlier remain, and the overall
                            // result is still success.
                            SynchResult tempResult = CreadeDownloadBill(dBillData);
                            if (tempResult.IsSuccess)
                            {
                                DataTable dt1 = tempResult.GetData<DataTable>("BillData");
                                if (dt1 != null && dt1.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt1.Rows)
                                    {
                                        resultBillTable.Rows.Add("", dr["billType"], dr["billId"]);
                                    }
                                }
                            }
                            else
                            {
                                resultBillTable.Rows.Add("", "ErrorBill", tempResult.errorDesc);
                                continue;
                            }
                        }
                        result.IsSuccess = true;
                        result.AddDatas(new a<bool, DataTable>(false, resultBillTable));
                    }
                    else
                    {
                        // No non-zero differences means the balances already agree; the result is
                        // success with no bill table attached.
                        result.IsSuccess = true;
                    }
                    #endregion
                }
                else
                {
                    // An empty or null balance list is reported as a parse failure, even when
                    // YonYou returned an empty list.
                    result.IsSuccess = false;
                    result.errorDesc = "数据解析失败";
                }
            }
            catch (Exception e)
            {
                result.IsSuccess = false;
                result.errorDesc = e.Message;
            }
            finally
            {
                // Runs on every exit path, including the early return for an unknown account.
                sql.Close();
            }
            return result;
        }

        /// <summary>
        /// 转换数据
        /// </summary>
        /// <param name="ResultTemp"></param>
        /// <returns></returns>
        public DataTable ProcessingData(ComradeSoft.SqlClient.SQLHelper sql, string ResultTemp, string AccountID)
        {
            // Works in four statements on one open connection: local totals, remote totals, their
            // difference, and a join that adds SalesItemId and drops zero differences. The result
            // has columns cDwCode, cItemCode, ye and SalesItemId.
            StringBuilder sbSql = new StringBuilder();

            //计算某个客户某个项目的余额，与数据库客户应收款实际金额的差值，这部分保存单据生成单据数据
            //（计算与数据库客户应收款实际金额的差值）
            //(查找项目与客户与要保存数据的客户和项目一样的客户应收款单)
            string ReceivableTemp = sql.GetTempTable();
            //某个用户对某个账本的总金额
            ComradeSoft.SqlClient.SqlParameterList accountParaList = new ComradeSoft.SqlClient.SqlParameterList();
            accountParaList.Add("AccountID", AccountID == null ? "" : AccountID);
            sbSql.Length = 0;
            // Local side: sums ErpFnReceivable.Amount for the single account, grouped by account
            // code and sales item code. This gives the same cDwCode/cItemCode/ye shape as the
            // remote balances.
            sbSql.AppendLine("SELECT B.AccountCode cDwCode,C.SalesItemCode cItemCode,SUM(A.Amount) ye");
            sbSql.AppendLine("INTO " + ReceivableTemp);
            sbSql.AppendLine("FROM ErpFnReceivable A");
            sbSql.AppendLine("INNER JOIN ErpFnSettlementAccount B ON A.AccountID = B.AccountID AND B.AccountID = @AccountID");
            sbSql.AppendLine("INNER JOIN ErpBaseSalesItem C ON A.SalesItemId = C.SalesItemId");
            sbSql.AppendLine("GROUP BY B.AccountCode,B.AccountName,C.SalesItemCode,C.SalesItemName");
            sql.ExecuteNonQuery(sbSql.ToString(), accountParaList);

            //正式单据中的余额 
            string TotalResultTemp = sql.GetTempTable();
            sbSql.Length = 0;
            // Remote side: several remote rows for the same customer and sales item are merged
            // into one sum.
            sbSql.AppendLine("SELECT cDwCode,cItemCode,SUM(ye) ye");
            sbSql.AppendLine("INTO " + TotalResultTemp);
            sbSql.AppendLine("FROM " + ResultTemp);
            sbSql.AppendLine("GROUP BY cDwCode,cItemCode");
            sql.ExecuteNonQuery(sbSql.ToString());

            string ResultBalanceTemp = sql.GetTempTable();
            sbSql.Length = 0;
            // Difference is remote minus local. The LEFT JOIN keeps pairs that exist only
            // remotely, and ISNULL counts their missing local sum as 0. Example: remote 500 and
            // local 320 give 180; remote 100 with no local rows gives 100. Pairs that exist only
            // locally do not appear.
            sbSql.AppendLine("SELECT A.cDwCode,A.cItemCode,(SUM(ISNULL(A.ye,0)) - ISNULL(SUM(B.ye),0)) ye");
            sbSql.AppendLine("INTO " + ResultBalanceTemp);
            sbSql.AppendLine("FROM " + TotalResultTemp + " A");
            sbSql.AppendLine("LEFT JOIN " + ReceivableTemp + " B ON A.cDwCode = B.cDwCode  AND A.cItemCode = B.cItemCode");
            sbSql.AppendLine("GROUP BY A.cDwCode,A.cItemCode");
            sql.ExecuteNonQuery(sbSql.ToString());

            sbSql.Length = 0;
            sbSql.AppendLine("SELECT A.*,C.SalesItemId");
            sbSql.AppendLine("FROM " + ResultBalanceTemp + " A");
            // The inner join supplies SalesItemId, so a row whose item code has no
            // ErpBaseSalesItem match is dropped.
            sbSql.AppendLine("INNER JOIN ErpBaseSalesItem C ON A.cItemCode = C.SalesItemCode");

            // Zero differences need no adjustment and are filtered out.
            sbSql.AppendLine("WHERE A.ye <> 0 ");
            return sql.ExecuteDataTableUnCommitted(sbSql.ToString());

        }
        #region 保存单据数据

        /// <summary>
        /// Creates one adjustment for a single balance difference, taken from objData when it is
        /// set and otherwise deserialized from objJson. It returns a one-row table with billType
        /// ErpFnReceivableAdjust and the new AdjustID. Any exception becomes a failed result with
        /// its message.
        /// </summary>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            DataTable resultBill = new DataTable();
            resultBill.Columns.Add("billType", typeof(string));
            resultBill.Columns.Add("billId", typeof(string));
            SynchResult result = new SynchResult();
            GetBalanceResponse balanceIoModel = null;
            try
            {
                // The as-cast yields null when objData is not a GetBalanceResponse; the adjustment
                // step then throws, and the catch turns that into a failed result.
                if (billData.objData != null) balanceIoModel = billData.objData as GetBalanceResponse;
                else balanceIoModel = Newtonsoft.Json.JsonConvert.DeserializeObject<GetBalanceResponse>(billData.objJson);

                string AdjustID = CreadeFnReceivableAdjust(balanceIoModel, billData.BranchId);

                resultBill.Rows.Add("ErpFnReceivableAdjust", AdjustID);

                result.IsSuccess = true;
                result.errorDesc = "操作成功";
                result.AddDatas(new b<DataTable>(resultBill));
                return result;
            }
            catch (Exception e)
            {
                result.IsSuccess = false;
                result.errorDesc = e.Message;
                return result;
            }
        }
        /// <summary>
        /// 应收余额对冲
        /// </summary>
        private string CreadeFnReceivableAdjust(GetBalanceResponse balanceItem, long branchId)
        {
            // The settlement account is looked up again by the item's cDwCode, separately from the
            // AccountID that Download resolved. No match throws with the code in the message.
            ErpFnSettlementAccount erpSettlement = ComradeSoft.SqlClient.EntityHelper.GetEntityByField<ErpFnSettlementAccount>("AccountCode", balanceItem.cDwCode);
            if (erpSettlement == null) throw new Exception("找不到对应的户口:" + balanceItem.cDwCode);

            // Amount is the signed difference, so a negative ye records a negative adjustment. The
            // number comes from GetNo for this branch. The record starts in the unsubmitted
            // StartNode1 state under the branch's 应收调整单审核 workflow, with user id 0 in the audit
            // fields.
            ErpFnReceivableAdjust ReceivableAdjust = new ErpFnReceivableAdjust()
            {
                AdjustID = SingletonUtils.GetInstance().GetNo("ErpFnReceivableAdjust", branchId),
                AdjustDate = DateTime.Now,
                AccountID = erpSettlement.AccountId,
                AdjustReason = "YouYou下载对冲余额",
                Amount = balanceItem.ye,
                SalesItemId = balanceItem.SalesItemId,
                BranchId = branchId,
                CodingCode = "StartNode1",
                CodingCodeText = "未提交",
                WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("应收调整单审核", branchId).WorkflowId,
                CreateTime = DateTime.Now,
                CreateUserId = 0,
                CreateUserName = "YouYou下载",
                UpdateTime = DateTime.Now,
                UpdateUserId = 0,
                UpdateUserName = "YouYou下载"
            };
            // The insert is immediate; the AdjustID is returned so the caller can list the bill.
            ComradeSoft.SqlClient.EntityHelper.InsertByEntity(ReceivableAdjust);
            return ReceivableAdjust.AdjustID;
        }


        #endregion
        /// <summary>
        /// Uploading receivables is not offered; every call throws.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            throw new NotSupportedException();
        }
    }
}
