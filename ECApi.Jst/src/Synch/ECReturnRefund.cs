/*
 * Cancels the remote order behind an e-commerce return once the return is approved and the trade's
 * quantities net to zero or less. It first works out which document was pushed earlier. If the
 * trade order is logged under TradeOrders, the trade order is used. Otherwise it uses the sale
 * bill referenced by the return, or the one found by TradeId, as long as that bill is logged under
 * ECNetSaleSendBill. That choice decides the so_id. The shop id comes from a branch option, or
 * from the row's customer code when the option is blank. Each skip returns IsSuccess true with a
 * message. Only a validation failure or an API error returns false.
 */
using ECApi.Base;
using ECApi.Jst.Entities.Request.Order;
using ECApi.Jst.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using Common = ComradeSoft.Common;

namespace ECApi.Jst.Synch
{
    public class ECReturnRefund : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 聚水潭的订单取消根据SO单和店铺ID来的.
        /// 目前认为 电商退货单和网上直送销售单是一一对应的，所以都一起取消
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            var ds = synchRequest.GetData<DataTable>(BillDataSetEnum.MainData.ToString());
            
            // Only BillSource is required here, not the customer code, because the shop id can
            // come from the branch option instead.
            string check = BillVerifyHelper.CheckMainInfo(ds, "", "", BillDataSetMainFieldEnum.BillSource.ToString());
            if (!string.IsNullOrWhiteSpace(check))
            {
                var sr1 = new SynchResult();
                sr1.IsSuccess = false;
                sr1.errorDesc = check;
                return sr1;
            }

            ComradeSoft.SqlClient.SQLHelper sqlHelper = new ComradeSoft.SqlClient.SQLHelper();
            string sql = "";

            var drMain = ds.Rows[0];
            string tradeId = Common.DataConverter.ToString(drMain["TradeId"]);
                string saleSendBillId = Common.DataConverter.ToString(drMain["QuoteSaleSendBillId"]);

            //获取要处理的店铺
            string shopNoGyBranchIdStr = ECApiUtils.GetGyOptionByBranchId("电商店铺编号", synchRequest.BranchId);

            int Type = Common.DataConverter.ToInt(drMain["Type"]);


            //准备结果
            var srt = new SynchResult();
            srt.IsSuccess = true;
            bool doProcess = false;

            //判断TRADE单是否已经提交
            sql = @"SELECT COUNT(1) FROM dbo.GYAPIBillLog WHERE ModuleId = 'TradeOrders' AND ItemNo='" + (tradeId ?? "").Replace("'", "''") + "'";
            if (sqlHelper.ExecuteScalar_Int(sql) > 0)
            {
                // Clearing saleSendBillId here means the later so_id choice falls back to tradeId,
                // because the trade order is what was pushed.
                doProcess = true;
                saleSendBillId = "";
            }
            else
            {
                // A QuoteSaleSendBillId on the return takes priority. The ErpNetSaleSendBill
                // lookup by TradeId runs only when that field is blank.
                if (string.IsNullOrWhiteSpace(saleSendBillId))
                {
                    //查询判断是否已经转网上直送销售单
                    sql = @"SELECT SaleSendBillId FROM dbo.ErpNetSaleSendBill WHERE TradeId = '" + (tradeId ?? "").Replace("'", "''") + "'";
                    saleSendBillId = sqlHelper.ExecuteScalar_String(sql);
                }

                if (!string.IsNullOrWhiteSpace(saleSendBillId))
                {
                    //验证单据是否已上传
                    sql = @"SELECT COUNT(1) FROM dbo.GYAPIBillLog WHERE ModuleId = 'ECNetSaleSendBill' AND ItemNo='" + saleSendBillId.Replace("'", "''") + "'";
                    // A sale bill that exists but was never logged as pushed leaves doProcess
                    // false, so the return is skipped.
                    if (sqlHelper.ExecuteScalar_Int(sql) > 0)
                    {
                        doProcess = true;
                    }
                }
            }

            if (!doProcess)
            {
                srt.errorDesc = "单据未上传，跳过";
                return srt;
            }

            string status = Common.DataConverter.ToString(drMain["Status"]);
            // Returns with these two statuses are skipped as not yet agreed; every other status
            // goes on to the quantity check.
            if (status == "拒绝申请" || status == "已发起")
            {
                srt.errorDesc = "单据未同意，跳过";
                return srt;
            }

            //验证是否已全部退货
            sql = @"SELECT SUM(Quantity) FROM dbo.EcTradeDetail WHERE TradeId = '" + (tradeId ?? "").Replace("'", "''") + "'";
            int qty = sqlHelper.ExecuteScalar_Int(sql);
            // Cancel happens only when the summed detail quantity is not positive, e.g. 2 sold and
            // -2 returned sum to 0 and are cancelled.
            if (qty > 0)
            {
                srt.errorDesc = "单据未全部退货，跳过";
                return srt;
            }

            OrderCancelItem orderCancelItem = new OrderCancelItem();
            // A non-blank branch option for the shop number overrides the row's gyCustCode. For
            // example, an option value of 12 sends shop_id 12 whatever the row holds.
            if (!string.IsNullOrWhiteSpace(shopNoGyBranchIdStr))
                orderCancelItem.shop_id = Common.DataConverter.ToInt(shopNoGyBranchIdStr);
            else
                orderCancelItem.shop_id = Common.DataConverter.ToInt(drMain["gyCustCode"]);

            // A sale bill id that survived the checks above becomes so_id; otherwise the trade id
            // is sent.
            if (!string.IsNullOrWhiteSpace(saleSendBillId))
                orderCancelItem.so_id = saleSendBillId;
            else
                orderCancelItem.so_id = tradeId;//如果没有SO单,则用订单的ID

            var orderCancelRequest = new OrderCancelRequest();
            orderCancelRequest.BranchId = synchRequest.BranchId;
            orderCancelRequest.BillId = synchRequest.BillId;
            orderCancelRequest.NoNameData = new List<OrderCancelItem> { orderCancelItem };

            var jstResult = RequestUtility.PostGetJson<Entities.ApiResult>(orderCancelRequest);
            // As in the other cancel uploads, code 0 is success and any other code reports the
            // API's msg.
            if (jstResult.code == 0)
            {
                srt.IsSuccess = true;
                srt.errorDesc = "操作成功";
            }
            else
            {
                srt.IsSuccess = false;
                srt.errorDesc = jstResult.msg;
            }

            return srt;
        }
    }
}
