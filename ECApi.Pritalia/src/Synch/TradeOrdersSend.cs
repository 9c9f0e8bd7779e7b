/*
 * Pushes shipment confirmations for a batch of sales orders to the Qimen
 * taobao.pos.salesorder.update API and folds the per-row outcomes into one SynchResult. Upload
 * reads the "MainData" table and checks GYAPILog for an earlier successful send of each order
 * number. For each row not yet sent, it builds a request from the row and the branch's Qimen
 * settings and sends it through RequestUtility. Download is not supported.
 */
using System;
using ECApi.Base;
using ECApi.Pritalia.Utilities;
using System.Data;
using QimenCloud.Api.sceneqimen.Request;
using QimenCloud.Api.sceneqimen.Response;
using ComradeSoft.SqlClient;
using ECApi.Base.Entity;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Synch
{
    public partial class TradeOrdersSend : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();
            // Once set, later successes and skips leave the result alone, but each further failure
            // still replaces errorDesc, so the message shown is the last failure's.
            bool hasFailed = false;
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            // A missing or empty table throws here, outside the try, so the caller gets the
            // exception rather than a failed SynchResult.
            if (dtMain == null || dtMain.Rows.Count == 0)
                throw new Exception("找不到单据信息");
            try
            {
                foreach (DataRow dr in dtMain.Rows)
                {
                    string egNum = DataConverter.ToString(dr["ManualNo"]);
                    string logisticsCode = DataConverter.ToString(dr["LogisticsID"]);
                    string expressNo = DataConverter.ToString(dr["ExpressNo"]);

                    // Only successful log entries count, so an order whose earlier attempts all
                    // failed is sent again.
                    string cSql = "SELECT COUNT(1) FROM GYAPILog WITH(NOLOCK) WHERE ApiName ='taobao.pos.salesorder.update' and BillId = @BillId and IsSuccee = 1";
                    int cnt = new SQLHelper().ExecuteScalar_Int(cSql, new { BillId = egNum });
                    // An order already logged as successfully sent is skipped, and the remaining
                    // rows in the same table are still pushed in this call.
                    if (cnt > 0)
                    {
                        if (!hasFailed)
                        {
                            result.IsSuccess = true;
                            result.errorDesc = "单号已推送，跳过";
                        }
                        continue;
                    }

                    // Looked up again for every row, although BranchId is the same for the whole
                    // batch.
                    QimenApiInfo qimenApiInfo = ECApiUtils.GetTaobaoApiInfo(synchRequest.BranchId);
                    TaobaoPosSalesorderUpdateRequest req = new TaobaoPosSalesorderUpdateRequest();
                    //订单明细
                    req.OrderBillCode = egNum;
                    req.Status = "2";
                    req.Confirm = "1";
                    req.Delivery = "1";
                    req.DeliveryDate = DataConverter.ToString(dr["SendDate"]);
                    //发货状态
                    if (string.IsNullOrWhiteSpace(logisticsCode))
                    {
                        req.ShippingCode = "pick";
                        req.ShippingSn = egNum;
                    }
                    else
                    {
                        req.ShippingCode = logisticsCode;
                        req.ShippingSn = expressNo;
                    }
                    req.Customerid = qimenApiInfo.CustomerId;
                    req.SetTargetAppKey(qimenApiInfo.TargetAppKey);
                    TaobaoPosSalesorderUpdateResponse rsp = RequestUtility.QmExecuteSessionKey<TaobaoPosSalesorderUpdateResponse>(req, synchRequest.BranchId, egNum, qimenApiInfo);
                    // Only code "1" counts as success. A failed row keeps the result failed, so
                    // later successful rows do not hide it.
                    if (rsp.Code == "1")
                    {
                        if (!hasFailed)
                        {
                            result.IsSuccess = true;
                            result.errorDesc = "同步成功";
                        }
                    }
                    else
                    {
                        hasFailed = true;
                        result.IsSuccess = false;
                        result.errorDesc = rsp.Code + ";" + rsp.Message + ";" + rsp.SubMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop, so later rows are not sent. It also replaces any
                // earlier result, while rows already pushed stay pushed.
                result.IsSuccess = false;
                result.errorDesc = ex.Message;
                Log.Instance.WriteLog("网售发货", ex);
            }
            return result;
        }
    }
}
