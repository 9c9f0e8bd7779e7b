/*
 * Sends a cancel to the remote order API when a trade order is closed. The cancel is keyed by the
 * row's customer code as shop_id and its TradeId as so_id. It is sent only if the bill's BillId is
 * logged in GYAPIBillLog under TradeOrders. Otherwise Upload returns success with a skip message.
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
    public class ECTradeClose : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult sr = new SynchResult();
            // The result starts as successful, so the not-uploaded skip below returns IsSuccess
            // true.
            sr.IsSuccess = true;
            var ds = synchRequest.GetData<DataTable>(BillDataSetEnum.MainData.ToString());

            // A validation failure returns a separate result with IsSuccess false, before any
            // query runs.
            string check = BillVerifyHelper.CheckMainInfo(ds, "", BillDataSetMainFieldEnum.gyCustCode.ToString(), BillDataSetMainFieldEnum.BillSource.ToString());
            if (!string.IsNullOrWhiteSpace(check))
            {
                var sr1 = new SynchResult();
                sr1.IsSuccess = false;
                sr1.errorDesc = check;
                return sr1;
            }

            //验证单据是否已上传
            string sql = @"SELECT COUNT(1) FROM dbo.GYAPIBillLog WHERE ModuleId = 'TradeOrders' AND ItemNo='" + (synchRequest.BillId ?? "").Replace("'", "''") + "'";
            ComradeSoft.SqlClient.SQLHelper sqlHelper = new ComradeSoft.SqlClient.SQLHelper();
            // The pushed check looks up synchRequest.BillId, while the cancel itself uses the
            // TradeId read from the main row.
            if (sqlHelper.ExecuteScalar_Int(sql) == 0)
            {
                sr.errorDesc = "单据未上传，跳过";
                return sr;
            }

            var drMain = ds.Rows[0];
            string tradeId = Common.DataConverter.ToString(drMain["TradeId"]);
            int gyCustCode = Common.DataConverter.ToInt(drMain["gyCustCode"]);

            OrderCancelItem orderCancelItem = new OrderCancelItem();
            orderCancelItem.shop_id = gyCustCode;
            orderCancelItem.so_id = tradeId;

            var orderCancelRequest = new OrderCancelRequest();
            orderCancelRequest.BranchId = synchRequest.BranchId;
            orderCancelRequest.BillId = synchRequest.BillId;
            orderCancelRequest.NoNameData = new List<OrderCancelItem> { orderCancelItem };

            var jstResult = RequestUtility.PostGetJson<Entities.ApiResult>(orderCancelRequest);
            // Code 0 marks success; any other code sets IsSuccess false and carries the API's msg.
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
