/*
 * Pushes a purchase inbound bill to the remote API. It validates the header for warehouse and
 * BillSource, and runs ECApiUtils.CheckGoodsInfo on the goods detail table. It then builds one
 * PurchaseUploadItem from the header and one JstSkuItem per detail row, in row order. The item is
 * wrapped in a PurchaseUploadRequest and posted, and the response code decides success. A detail
 * row with a blank SkuCode throws. Because nothing here catches it, the whole upload stops before
 * anything is sent.
 */
using ECApi.Base;
using ECApi.Jst.Entities.Request;
using ECApi.Jst.Entities.Request.Purchase;
using ECApi.Jst.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using Common = ComradeSoft.Common;

namespace ECApi.Jst.Synch
{
    /// <summary>
    /// 推送聚水潭采购入库单
    /// </summary>
    public class PurchaseOrder : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult sr = new SynchResult();

            var ds = synchRequest.GetData<DataTable>(BillDataSetEnum.MainData.ToString());
            
            string check = BillVerifyHelper.CheckMainInfo(ds, BillDataSetMainFieldEnum.gyWareCode.ToString(), "", BillDataSetMainFieldEnum.BillSource.ToString());
            if (!string.IsNullOrWhiteSpace(check))
            {
                SynchResult sr1 = new SynchResult();
                sr1.IsSuccess = false;
                sr1.errorDesc = check;
                return sr1;
            }

            var dsDetail = synchRequest.GetData<DataTable>(BillDataSetEnum.GoodsDetailData.ToString());
            ECApiUtils.CheckGoodsInfo(dsDetail);
            var drMain = ds.Rows[0];

            var purchaseRequest = new PurchaseUploadItem();
            purchaseRequest.external_id = synchRequest.BillId;
            purchaseRequest.supplier_id = Common.DataConverter.ToInt(drMain["gySupplyCode"]);
            // Only the text before the first underscore in gyWareCode is parsed. For example,
            // "105_A" gives 105, and a value with no underscore is parsed whole.
            purchaseRequest.wms_co_id = Common.DataConverter.ToInt(Common.DataConverter.ToString(drMain["gyWareCode"]).Split('_')[0]);

            // A warehouse id of 0 is replaced by null rather than being sent as 0.
            if (purchaseRequest.wms_co_id == 0)
                purchaseRequest.wms_co_id = null;

            // The remark is a fixed prefix, then BillId, a comma and the header Remark. For
            // example, BillId P01 with Remark urgent gives the prefix followed by P01,urgent.
            purchaseRequest.remark = "华信采购推送;" + synchRequest.BillId + @"," + Common.DataConverter.ToString(drMain["Remark"]);
            purchaseRequest.po_date = Common.DataConverter.ToString(drMain["PurchaseDate"]);

            var skuList = new List<JstSkuItem>();

            for (int i = 0; i < dsDetail.Rows.Count; i++)
            {
                var item = new JstSkuItem();
                var dr = dsDetail.Rows[i];

                string remark = Common.DataConverter.ToString(dr["Remark"]);
                string skuCode = Common.DataConverter.ToString(dr["SkuCode"]);
                string barCode = Common.DataConverter.ToString(dr["BarCode"]);
                string goodsNo = Common.DataConverter.ToString(dr["GoodsNo"]);
                
                // This exception propagates out of Upload, so one unmatched line fails the whole
                // bill, naming its goods number and barcode.
                if (string.IsNullOrWhiteSpace(skuCode))
                {
                    throw new Exception("找不到条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");
                }

                item.sku_id = skuCode;
                // Quantity is converted to an int and price to a decimal, as the remote item
                // fields expect.
                item.qty = Common.DataConverter.ToInt(dr["Quantity"]);
                item.price = Common.DataConverter.ToDecimal(dr["Price"]);
                item.remark = Common.DataConverter.ToString(dr["Remark"]);

                skuList.Add(item);
            }

            purchaseRequest.items = skuList;
            
            var purchaseUploadRequest = new PurchaseUploadRequest();
            purchaseUploadRequest.BranchId = synchRequest.BranchId;
            purchaseUploadRequest.BillId = synchRequest.BillId;
            purchaseUploadRequest.NoNameData = purchaseRequest;

            var jstResult = RequestUtility.PostGetJson<Entities.ApiResult>(purchaseUploadRequest);
            // Code 0 is success; otherwise the API's msg becomes errorDesc and IsSuccess is false.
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
