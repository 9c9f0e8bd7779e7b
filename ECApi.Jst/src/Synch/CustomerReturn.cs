/*
 * Turns a shop return bill into an inbound stock movement and posts it to the remote stock API.
 * Upload validates the main row and checks the goods rows. It then builds one OtherInOutUploadItem
 * from the first main row, with one line per goods row. The item is posted through RequestUtility,
 * and the response code is mapped onto a SynchResult. Download is not supported.
 */
using ECApi.Base;
using ECApi.Jst.Entities.Request;
using ECApi.Jst.Entities.Request.Stock;
using ECApi.Jst.Entities.Response.Stock;
using ECApi.Jst.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ComradeSoft.Common;
using ECApi.Jst.Entities.Response.Order;
using ECApi.Jst.Entities.Request.Order;
using ECApi.Jst.Entities.Response.Purchase;
using ECApi.Jst.Entities.Request.Purchase;

namespace ECApi.Jst.Synch
{
    public class CustomerReturn : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();
            DataTable masterTable = synchRequest.GetData<DataTable>("MainData");

            // A validation failure returns a failed result at once, before the goods table is
            // read.
            string errorDesc = BillVerifyHelper.CheckMainInfo(masterTable, "gyWareCode", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(errorDesc))
            {
                SynchResult res = new SynchResult();
                res.IsSuccess = false;
                res.errorDesc = errorDesc;
                return res;
            }
            DataTable goodsTable = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(goodsTable);

            // Only the first main row is used; any further rows are ignored.
            DataRow dr = masterTable.Rows[0];
            string gyWareCode = DataConverter.ToString(dr["gyWareCode"]); //企业code_仓库code
            string gyCustName = DataConverter.ToString(dr["CustomerName"]); //店铺名称
            // gyWareCode must hold at least one underscore. For "12_345" the list is ["12","345"],
            // giving wms_co_id 12 and warehouse 345. With no underscore the list has one element,
            // so index 1 does not exist and the indexer throws.
            List<string> wareCodelist = gyWareCode.Split('_').ToList();
            OtherInOutUploadItem item = new OtherInOutUploadItem();
            item.external_id = DataConverter.ToString(dr["ReturnID"]);
            item.warehouse = DataConverter.ToInt(wareCodelist[1]); //仓库code
            item.wms_co_id = DataConverter.ToInt(wareCodelist[0]); //企业code
            item.remark = "店铺退货单:" + synchRequest.BillId + ";店铺名称:" + gyCustName + ";" + DataConverter.ToString(dr["Remark"]);
            item.type = "in";
            // type "in" marks the movement as inbound, and is_confirm false sends it without
            // confirming it.
            item.is_confirm = false;
            item.items = new List<JstSkuNoPriceItem>();
            foreach (DataRow dritem in goodsTable.Rows)
            {
                JstSkuNoPriceItem items = new JstSkuNoPriceItem();
                items.sku_id = DataConverter.ToString(dritem["SkuCode"]);
                items.qty = DataConverter.ToInt(dritem["Quantity"]);
                item.items.Add(items);
            }
            OtherInOutUploadRequest request = new OtherInOutUploadRequest();
            request.BranchId = synchRequest.BranchId;
            request.BillId = synchRequest.BillId;
            request.NoNameData = item;
            Entities.Response.Order.OtherInUploadResponse response = RequestUtility.PostGetJson<Entities.Response.Order.OtherInUploadResponse>(request);
            // A response code of 0 is the only success; any other code copies the remote message
            // into errorDesc.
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
