/*
 * Uploads an e-commerce return as an after-sale record, but only when the sale it belongs to has
 * already been uploaded. After validating the main row, Upload queries GYAPIBillLog. If the trade
 * id is logged under TradeOrders, the trade id becomes the linked order. Otherwise, a sale-send
 * bill id logged under ECNetSaleSendBill becomes the link; that id comes from the row or is looked
 * up by trade id. With neither, Upload returns early; otherwise it builds one AftersaleUploadItem
 * with a line per goods row and posts it.
 */
using ECApi.Base;
using ECApi.Jst.Entities;
using ECApi.Jst.Entities.Request;
using ECApi.Jst.Entities.Request.Order;
using ECApi.Jst.Entities.Response.Order;
using ECApi.Jst.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;

namespace ECApi.Jst.Synch
{
    public class ECReturn : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable masterTable = synchRequest.GetData<DataTable>("MainData");
            string vMsg = BillVerifyHelper.CheckMainInfo(masterTable, "", "", "BillSource");
            if (!string.IsNullOrWhiteSpace(vMsg))
            {
                SynchResult result1 = new SynchResult();
                result1.IsSuccess = false;
                result1.errorDesc = vMsg;
                return result1;
            }
            SynchResult result = new SynchResult();
            // IsSuccess starts as true, so the skip path below reports success with only a
            // message.
            result.IsSuccess = true;
            DataRow dr = masterTable.Rows[0];
            // When the branch has a non-blank configured shop number, it overrides gyCustCode as
            // shop_id.
            string ecCode = ECApiUtils.GetGyOptionByBranchId("电商店铺编号", synchRequest.BranchId);
            int returnType = DataConverter.ToInt(dr["Type"]);
            SQLHelper _sqlHelper = new SQLHelper();
            string selectSql;
            string tradeId = DataConverter.ToString(dr["TradeId"]);
            string saleSendBillId = DataConverter.ToString(dr["QuoteSaleSendBillId"]);
            bool isContinue = false;
            selectSql = "SELECT COUNT(1) FROM dbo.GYAPIBillLog WHERE ModuleId = 'TradeOrders' AND ItemNo = @ItemNo";
            if (_sqlHelper.ExecuteScalar_Int(selectSql, new { ItemNo = tradeId }) > 0)
            {
                isContinue = true;
                // Clearing saleSendBillId here makes so_id fall back to the trade id further down.
                saleSendBillId = "";
            }
            else
            {
                // A sale-send bill id already on the row is used as is; only a blank one triggers
                // the lookup by TradeId.
                if (string.IsNullOrWhiteSpace(saleSendBillId))
                {
                    selectSql = "SELECT SaleSendBillId FROM dbo.ErpNetSaleSendBill WHERE TradeId = @TradeId";
                    saleSendBillId = _sqlHelper.ExecuteScalar_String(selectSql, new { TradeId = tradeId });
                }
                if (!string.IsNullOrWhiteSpace(saleSendBillId))
                {
                    selectSql = "SELECT COUNT(1) FROM dbo.GYAPIBillLog WHERE ModuleId = 'ECNetSaleSendBill' AND ItemNo = @ItemNo";
                    if (_sqlHelper.ExecuteScalar_Int(selectSql, new { ItemNo = saleSendBillId }) > 0)
                    {
                        isContinue = true;
                    }
                }
            }
            // Bills whose sale has not been uploaded are skipped without the goods table being
            // read or checked.
            if (!isContinue)
            {
                result.errorDesc = "单据未上传，跳过";
                return result;
            }
            DataTable goodsTable = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(goodsTable);
            AftersaleUploadItem items = new AftersaleUploadItem();
            items.outer_as_id = DataConverter.ToString(dr["ReturnId"]);
            // For example, trade T1 logged under TradeOrders gives so_id T1. Otherwise, a logged
            // sale-send bill B7 gives so_id B7.
            if (string.IsNullOrWhiteSpace(saleSendBillId))
                items.so_id = tradeId;
            else
                items.so_id = saleSendBillId;
            if (string.IsNullOrWhiteSpace(ecCode))
                items.shop_id = DataConverter.ToInt(dr["gyCustCode"]);
            else
                items.shop_id = DataConverter.ToInt(ecCode);
            items.type = "普通退货";
            items.shop_status = "WAIT_BUYER_RETURN_GOODS";
            items.remark = DataConverter.ToString(dr["Remark"]);
            items.good_status = "BUYER_RECEIVED";
            items.total_amount = 0;
            // refund and payment both carry ReturnAmount, while total_amount is fixed at 0.
            items.refund = DataConverter.ToDecimal(dr["ReturnAmount"]);
            items.payment = DataConverter.ToDecimal(dr["ReturnAmount"]);
            items.items = new List<AftersaleUploadSkuItem>();
            foreach (DataRow goodsRow in goodsTable.Rows)
            {
                AftersaleUploadSkuItem item = new AftersaleUploadSkuItem();
                item.sku_id = DataConverter.ToString(goodsRow["SkuCode"]);
                item.qty = DataConverter.ToInt(goodsRow["Quantity"]);
                decimal price = DataConverter.ToDecimal(goodsRow["DiscountPrice"]);
                // The line amount is qty times DiscountPrice, for example 2 × 45.00 = 90.00. These
                // amounts are not summed into the header.
                item.amount = item.qty * price;
                item.type = "退货";
                items.items.Add(item);
            }
            AftersaleUploadRequest request = new AftersaleUploadRequest();
            request.BranchId = synchRequest.BranchId;
            request.BillId = synchRequest.BillId;
            request.NoNameData = new List<AftersaleUploadItem>();
            request.NoNameData.Add(items);
            ApiResult response = RequestUtility.PostGetJson<ApiResult>(request);
            // Only code 0 counts as success; otherwise the remote message replaces the result
            // text.
            if (response.code == 0)
            {
                result.IsSuccess = true;
                result.errorDesc = "操作成功";
            }
            else
            {
                result.IsSuccess = false;
                result.errorDesc = response.msg;
            }
            return result;
        }
    }
}
