/*
 * Cancels an order on the remote order API when a network direct-sale bill is withdrawn. Upload
 * validates the bill header, then checks GYAPIBillLog to see whether the sale bill itself was
 * pushed (ModuleId ECNetSaleSendBill) or, if not, its source trade order (ModuleId TradeOrders).
 * The id of whichever was pushed goes into one OrderCancelItem along with the shop code. If
 * neither was logged, Upload returns a success result with a skip message and sends nothing.
 * Download is not supported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ECApi.Base;
using ECApi.Jst.Utilities;
using ECApi.Jst.Entities.Request.Order;
using Common = ComradeSoft.Common;

namespace ECApi.Jst.Synch
{
    public class ECNetSaleSendBillCancel : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            var ds = synchRequest.GetData<DataTable>(BillDataSetEnum.MainData.ToString());

            // The customer code and BillSource fields are checked here; any non-blank message
            // rejects the bill before the database or the API is touched.
            string check = BillVerifyHelper.CheckMainInfo(ds, "", BillDataSetMainFieldEnum.gyCustCode.ToString(), BillDataSetMainFieldEnum.BillSource.ToString());
            if (!string.IsNullOrWhiteSpace(check))
            {
                var sr1 = new SynchResult();
                sr1.IsSuccess = false;
                sr1.errorDesc = check;
                return sr1;
            }

            var sr = new SynchResult();
            sr.IsSuccess = true;

            //验证单据是否已上传
            var drMain = ds.Rows[0];
            string tradeId = Common.DataConverter.ToString(drMain["TradeId"]);
            int gyCustCode = Common.DataConverter.ToInt(drMain["gyCustCode"]);
            // Single quotes are doubled and a null BillId becomes an empty string before the value
            // is placed in the SQL text.
            string sql = @"SELECT COUNT(1) FROM dbo.GYAPIBillLog WHERE ModuleId = 'ECNetSaleSendBill' AND ItemNo='" + (synchRequest.BillId ?? "").Replace("'", "''") + "'";
            ComradeSoft.SqlClient.SQLHelper sqlHelper = new ComradeSoft.SqlClient.SQLHelper();
            if (sqlHelper.ExecuteScalar_Int(sql) > 0) //先判断销售单是否已推送
            {
                // When the sale bill was pushed, its own BillId replaces the row's TradeId as the
                // so_id to cancel.
                tradeId = synchRequest.BillId;
            }
            else //如果销售单没有推送则判断订单是否有推送
            {
                sql = @"SELECT COUNT(1) FROM dbo.GYAPIBillLog WHERE ModuleId = 'TradeOrders' AND ItemNo='" + (tradeId ?? "").Replace("'", "''") + "'";
                int orderCount = sqlHelper.ExecuteScalar_Int(sql);
                // This return leaves IsSuccess true, so an order that was never pushed counts as
                // skipped, not failed.
                if (orderCount == 0)
                {
                    sr.errorDesc = "单据未上传，跳过";
                    return sr;
                }
            }

            OrderCancelItem orderCancelItem = new OrderCancelItem();
            orderCancelItem.shop_id = gyCustCode;
            orderCancelItem.so_id = tradeId;

            var orderCancelRequest = new OrderCancelRequest();
            orderCancelRequest.BranchId = synchRequest.BranchId;
            orderCancelRequest.BillId = synchRequest.BillId;
            orderCancelRequest.NoNameData = new List<OrderCancelItem> { orderCancelItem };

            var jstResult = RequestUtility.PostGetJson<Entities.ApiResult>(orderCancelRequest);
            // Only code 0 counts as success; any other code fails the result and passes the API's
            // msg through as errorDesc.
            if (jstResult.code == 0)
            {
                sr.IsSuccess = true;
                sr.errorDesc = "操作成功";
            }
            else
            {
                sr.IsSuccess = false;
                sr.errorDesc = jstResult.msg;
            }

            return sr;
        }
    }
}
