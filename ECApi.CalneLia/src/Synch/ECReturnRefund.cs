/*
 * Pushes a return bill as one or more refund orders grouped by xxCode, then marks each goods line
 * refunded on the remote side. Like the return push, it first checks GYAPIBillLog for a successful
 * TradeOrders upload of the trade, but a missing one ends as success with a skip code. Refund
 * orders are posted for Type 1 bills, and for Type 2 bills only when the branch option for
 * generating refunds from returns is on. Each group's type_code depends on whether the trade's
 * dispatch bills hold any of the returned goods. Refund-state updates then run for every detail
 * row with their errors swallowed, and the first refused refund post decides the result.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.CalneLia.Entities;
using ECApi.CalneLia.Entities.Request;
using ECApi.CalneLia.Entities.Request.Trade;
using ECApi.CalneLia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ECApi.CalneLia.Synch
{
    /// <summary>
    /// 仅上传退款单
    /// </summary>
    public class ECReturnRefund : ISynch
    {
        /// <summary>
        /// Always throws NotSupportedException; only upload is handled.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            string checkResult = BillVerifyHelper.CheckMainInfo(dtMain, string.Empty,"gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(checkResult))
            {
                SynchResult r = new SynchResult() { IsSuccess = false, errorDesc = checkResult };
                return r;
            }
            DataTable dtGoodsDetail = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(dtGoodsDetail);
            DataRow dr = dtMain.Rows[0];

            string gyVipCode = "";
            DataTable dtEcVip = synchRequest.GetData<DataTable>("EcVipData");
            if (dtEcVip != null && dtEcVip.Rows.Count > 0)
            {
                var drEcVip = dtEcVip.Rows[0];
                gyVipCode = drEcVip["GYVipCode"].ToString();
            }

            long type = dr["Type"].ToLong();
            var tradeId = dr["TradeId"].ToString();
            long branchId = dr["BranchId"].ToLong();
            bool T_UP_REFUND = ECApiUtils.GetGyOptionBoolByBranchId("网售退货单-上传生成退款单", branchId);

            var sql = "SELECT COUNT(1) FROM GYAPIBillLog WHERE ModuleId=@ModuleId AND ItemNo=@ItemNo AND IsSuccee = 1 AND PlatformType='管易'";
            var pars = new ComradeSoft.SqlClient.SqlParameterList();
            pars.Add("ModuleId", "TradeOrders");
            pars.Add("ItemNo", tradeId);
            var check = new ComradeSoft.SqlClient.SQLHelper().ExecuteScalar_Int(sql, pars);
            // Returns success, not failure, when the order was never uploaded. The skip text goes
            // into code, and no refund orders or updates are posted.
            if (check==0)
            {
                result.IsSuccess = true;
                result.code = "网售订单未上传-跳过";
                return result;
            }
            // Builds one placeholder per detail row, so three rows give
            // @GoodsId0,@GoodsId1,@GoodsId2; the matching parameters are bound inside the loop
            // below.
            var goodIdStr = string.Join(",", Enumerable.Range(0, dtGoodsDetail.Rows.Count).Select(g => "@GoodsId" + g));
            string code = "";
            GyJsonResult failed = null;

            // Type 1 always posts, and Type 2 posts only with the option on. Any other case sets
            // the skip code, still runs the refund-state updates, and ends as success.
            if (type == 1 || (type==2 && T_UP_REFUND))
            {

                DataTable dtGoodsDetailXX = dtGoodsDetail.DefaultView.ToTable(true, new string[] { "xxCode" });
                bool useVip = ECApiUtils.GetGyOptionBoolByBranchId("订单同步到会员店铺", branchId);
                string shop_code = ECApiUtils.GetGyOptionByBranchId("会员店铺", branchId);
                string refund_type = ECApiUtils.GetGyOptionByBranchId("退货类型", branchId);
                string remark = dr["Remark"].ToString();
                string reason = dr["Reason"].ToString();
                string vipName = dr["VipName"].ToString();
                string drReturnUnitCode = dr["GyReturnUnitCode"].ToString();
                decimal totalAmt = dr["ReturnAmount"].ToDecimal();
                foreach (DataRow drXX in dtGoodsDetailXX.Rows)
                {
                    string xxCode = drXX["xxCode"].ToString();
                    
                    TradeRefundAddRequest request = new TradeRefundAddRequest();
                    request.BranchId = branchId;
                    if (useVip)
                    {
                        request.shop_code = shop_code;
                        request.vip_code = gyVipCode;
                    }
                    else
                    {
                        request.shop_code = dr["gyCustCode"].ToString();
                        request.vip_code = dr["VipNo"].ToString();
                    }

                    if (string.IsNullOrWhiteSpace(request.shop_code)) throw new Exception("找不到对应管易店铺");
                    // Unlike the return push, trade_code is set even when the group's xxCode is
                    // blank.
                    request.trade_code = xxCode;

                    // Counts dispatch-bill detail rows of this trade whose GoodsId is among the
                    // bill's goods, excluding bills remarked 虚拟商品生成. Any match gives type_code 003
                    // and none gives 002. The query binds all detail rows, not only this group's,
                    // so every group gets the same type_code.
                    sql = $@"SELECT COUNT(1) FROM dbo.ErpNetSaleSendBill A 
                                 JOIN dbo.ErpNetSaleSendBillYfDetail B ON B.SaleSendBillId = A.SaleSendBillId 
                                WHERE A.TradeId = @TradeId AND A.Remark <> '虚拟商品生成' AND B.GoodsId IN({goodIdStr})";
                    var goodsPars = new ComradeSoft.SqlClient.SqlParameterList();
                    goodsPars.Add("TradeId", tradeId);
                    for (int g = 0; g < dtGoodsDetail.Rows.Count; g++)
                        goodsPars.Add("GoodsId" + g, dtGoodsDetail.Rows[g]["GoodsId"]);
                    var number = new ComradeSoft.SqlClient.SQLHelper().ExecuteScalar_Int(sql, goodsPars);
                    if (number>0)
                    request.type_code = "003";
                    else request.type_code = "002";
                    request.refund_type = 0;
                    request.refund_reason = reason;
                    request.payment_type_code = "weixin";
                    // The bill's whole ReturnAmount is sent as each group's refund amount.
                    request.amount = totalAmt;
                    request.note = $"退款推送：{synchRequest.BillId};订单编号：{ tradeId};单据备注：{ remark }";
                    request.BillId = synchRequest.BillId;
                    List<GoodsBarCodeItem> item_detail = new List<GoodsBarCodeItem>();
                    for (int i = 0; i < dtGoodsDetail.Rows.Count; i++)
                    {
                        DataRow drDetail = dtGoodsDetail.Rows[i];
                        string itemxxCode = drDetail["xxCode"].ToString();

                        if (itemxxCode != xxCode) continue;
                        
                        string gyItemCode = drDetail["GYItem_code"].ToString();
                        string gyBarcode = drDetail["GYBarcode"].ToString();
                        string barCode = drDetail["BarCode"].ToString();
                        string goodsNo = drDetail["GoodsNo"].ToString();
                        int quantity = drDetail["Quantity"].ToInt();
                        decimal dealPrice = drDetail["DiscountPrice"].ToDecimal();
                        // Refund lines use GYBarcode rather than SkuCode. A blank one throws,
                        // after any earlier groups have already been posted.
                        if (string.IsNullOrWhiteSpace(gyBarcode)) throw new Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");
                        GoodsBarCodeItem detailItem = new GoodsBarCodeItem();
                        detailItem.item_code = gyItemCode;
                        // The 无色码 marker leaves barcode unset, so item_code alone identifies the
                        // goods.
                        if (gyBarcode != "无色码")
                            detailItem.barcode = gyBarcode;
                        detailItem.qty = quantity.ToString();
                        detailItem.originPrice = drDetail["UnitPrice"].ToDecimal().ToString(); //原价
                        detailItem.price = dealPrice.ToString();
                        item_detail.Add(detailItem);
                    }
                    request.item_detail = item_detail;
                    var result2 = RequestUtility.PostGetJson<GyJsonResult>(request);
                    // The first refused post decides the result, whatever later groups answer.
                    if (!result2.success && failed == null) failed = result2;
                    // Codes are joined with commas in group order, refused posts included.
                    if (code == "") code = result2.code;
                    else code += "," + result2.code;
                }
            }
            else
            {
                code = "退货单不生成退款单跳过";
            }

            // This is the same per-row refund-state update as in the return push: 提货券 lines use
            // the trade id plus XN, and oid is the trade id, barcode and DiscountPrice in cents
            // rounded up. Replies are ignored and any exception is dropped, so this block never
            // changes the result.
            try
            {
                List<GoodsBarCodeBatchItem> goodsItems = new List<GoodsBarCodeBatchItem>();
                for (int i = 0; i < dtGoodsDetail.Rows.Count; i++)
                {
                    DataRow drDetail = dtGoodsDetail.Rows[i];
                    string gyItemCode = drDetail["GYItem_code"].ToString();
                    string skuCode = drDetail["SkuCode"].ToString();
                    string barCode = drDetail["BarCode"].ToString();
                    string goodsNo = drDetail["GoodsNo"].ToString();
                    decimal discountPrice = drDetail["DiscountPrice"].ToDecimal();
                    var goodType= drDetail["GoodsType"].ToString();

                    TradeReturnUpdateRequest request = new TradeReturnUpdateRequest();
                    request.BranchId = dr["BranchId"].ToLong();
                    if (goodType == nameof(GoodsType.提货券))
                        request.tid = tradeId + "XN";
                    else request.tid = tradeId;
                    request.oid = tradeId + barCode + ((int)Math.Ceiling(discountPrice * 100)).ToString();
                    request.refund_state = 2;
                    request.BillId = synchRequest.BillId;
                    var jsonResult = RequestUtility.PostGetJson<GyJsonResult>(request);

                }
            }
            catch (Exception ex)
            {

            }
            result.IsSuccess = failed == null;
            // errorDesc is always set here, either to the success text or to the first refused
            // post's message.
            result.errorDesc = failed == null ? "操作成功" : failed.errorDesc;

            result.code = code;
            return result;
        }
    }
}
