/*
 * Moves whole-warehouse stock in both directions. Download reads one page of remote stock and
 * turns each SKU into up to four rows, one per stock kind, told apart by a warehouse-code suffix
 * _1 to _4. Upload sends local quantities as one confirmed check document for a warehouse code of
 * the form "wms_co_id_warehouse".
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.Jst.Entities;
using ECApi.Jst.Entities.Request;
using ECApi.Jst.Entities.Request.Stock;
using ECApi.Jst.Entities.Response.Stock;
using ECApi.Jst.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ECApi.Jst.Synch
{
    public class WarehouseStockAll : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            SynchResult sResult = new SynchResult();
            DataTable dtBills = new DataTable();
            dtBills.Columns.Add("yBillId", typeof(long));
            dtBills.Columns.Add("billType", typeof(string));
            dtBills.Columns.Add("billId", typeof(string));
            InventoryQueryRequest apiRequest = new InventoryQueryRequest();
            // Assigning BranchId first loads the branch's credentials and URL onto the request.
            apiRequest.BranchId = synchDownload.BranchId;
            apiRequest.page_index = synchDownload.PageIndex;
            apiRequest.page_size = synchDownload.PageSize;
            if (synchDownload.ContainsKey("WarehouseCode"))
                apiRequest.wms_co_id = synchDownload.GetWhereItem_Int("WarehouseCode", 0);
            if (synchDownload.ContainsKey("BeginModifiedTime"))
                apiRequest.modified_begin = Convert.ToDateTime(synchDownload.GetWhereItem_Date("BeginModifiedTime"));
            if (synchDownload.ContainsKey("EndModifiedTime"))
                apiRequest.modified_end = Convert.ToDateTime(synchDownload.GetWhereItem_Date("EndModifiedTime"));
            string gyWareCode = apiRequest.wms_co_id.ToString();
            // With no warehouse filter (wms_co_id 0), the row codes use the branch option 默认仓库编号
            // as their prefix.
            if (gyWareCode == "0")
                gyWareCode = ECApiUtils.GetGyOptionByBranchId("默认仓库编号", synchDownload.BranchId);
            InventoryQueryResponse apiRes = RequestUtility.PostGetJson<InventoryQueryResponse>(apiRequest);
            // A non-zero code means the remote call failed; its code and message are returned.
            if (apiRes.code != 0)
            {
                sResult.IsSuccess = false;
                sResult.errorCode = apiRes.code.ToString();
                sResult.errorDesc = apiRes.msg;
                return sResult;
            }
            sResult.IsSuccess = true;
            // An empty page is a success with no data and no HasNext.
            if (apiRes.inventorys == null || apiRes.inventorys.Count == 0)
                return sResult;
            DataTable dtGoods = new DataTable();
            dtGoods.Columns.Add("WarehouseCode", typeof(string));
            dtGoods.Columns.Add("CkCode", typeof(string));
            dtGoods.Columns.Add("Sku", typeof(string));
            dtGoods.Columns.Add("SkuName", typeof(string));
            dtGoods.Columns.Add("Qty", typeof(decimal));
            dtGoods.Columns.Add("SalableQty", typeof(decimal));
            dtGoods.Columns.Add("RoadQty", typeof(decimal));
            dtGoods.Columns.Add("PickQty", typeof(decimal));
            dtGoods.Columns.Add("xs_OrderOccupy_qty", typeof(decimal));
            // A null quantity means that kind has no row. Example: prefix "1001", qty 10,
            // defective_qty 2 and the rest null give rows "1001_1" with 10 and "1001_4" with 2.
            foreach (InventoryList s in apiRes.inventorys)
            {
                //库存(0...9999)
                if (s.qty.HasValue)
                {
                    // Qty and SalableQty both take the stock figure. Road, pick and order-occupied
                    // quantities are zero, and CkCode and SkuName are left empty.
                    dtGoods.Rows.Add(new object[] { gyWareCode + "_1", "", s.sku_id, "", s.qty, s.qty, 0, 0, 0 });
                }
                //退货区(0...9999)
                if (s.return_qty.HasValue)
                {
                    dtGoods.Rows.Add(new object[] { gyWareCode + "_2", "", s.sku_id, "", s.return_qty, s.return_qty, 0, 0, 0 });
                }
                //问题品(0...9999)
                if (s.in_qty.HasValue)
                {
                    dtGoods.Rows.Add(new object[] { gyWareCode + "_3", "", s.sku_id, "", s.in_qty, s.in_qty, 0, 0, 0 });
                }
                // 残次品(0...9999)
                if (s.defective_qty.HasValue)
                {
                    dtGoods.Rows.Add(new object[] { gyWareCode + "_4", "", s.sku_id, "", s.defective_qty, s.defective_qty, 0, 0, 0 });
                }

            }
            sResult.IsSuccess = true;
            sResult.AddDatas(new
            {
                HasNext = apiRes.has_next,
                Data = dtGoods
            });
            return sResult;
        }
        /// <summary>
        /// Sends the given SKU quantities as one confirmed check document. The result reflects only
        /// the remote response code.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult sResult = new SynchResult();
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            string errorInfo = BillVerifyHelper.CheckMainInfo(dtMain, "gyWareCode", "gyCustCode", "BillSource");
            // Any text returned by the main-data check stops the upload before a request is built.
            if (!string.IsNullOrWhiteSpace(errorInfo))
            {
                SynchResult sResultTemp = new SynchResult();
                sResultTemp.IsSuccess = false;
                sResultTemp.errorDesc = errorInfo;
                return sResultTemp;
            }
            DataTable dtGoods = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(dtGoods);
            DataRow drMain = dtMain.Rows[0];
            string gyWareCode = DataConverter.ToString(drMain["gyWareCode"]);
            // Splits gyWareCode into its two parts; e.g. "1001_1" gives wms_co_id 1001 and
            // warehouse 1, matching Download's suffixes. The code needs both parts.
            List<string> warehouses = gyWareCode.Split('_').ToList();
            InventoryUploadRequest apiRequest = new InventoryUploadRequest();
            apiRequest.BranchId = synchRequest.BranchId;
            // Assigning BranchId loads the branch credentials before the rest of the request is
            // filled.
            apiRequest.BillId = synchRequest.BillId;
            apiRequest.wms_co_id = DataConverter.ToInt(warehouses[0]);
            apiRequest.type = "check";
            apiRequest.is_confirm = true;
            apiRequest.data = new List<InventoryUploadDetailItem>();
            InventoryUploadDetailItem detailItem = new InventoryUploadDetailItem();
            detailItem.warehouse = DataConverter.ToInt(warehouses[1]);
            // A timestamp serves as the document number, one per upload.
            detailItem.so_id = DateTime.Now.ToString("yyyyMMddHHmmsss");
            detailItem.remark = "星辰全量库存同步";
            apiRequest.data.Add(detailItem);
            detailItem.items = new List<JstSkuNoPriceItem>();
            // Each goods row becomes one item with SkuCode and an integer Quantity; rows with the
            // same SkuCode are not merged.
            foreach (DataRow s in dtGoods.Rows)
            {
                JstSkuNoPriceItem item = new JstSkuNoPriceItem();
                item.sku_id = DataConverter.ToString(s["SkuCode"]);
                item.qty = DataConverter.ToInt(s["Quantity"]);
                detailItem.items.Add(item);
            }
            ApiResult apiRes = RequestUtility.PostGetJson<ApiResult>(apiRequest);//请求数据
            // Code 0 means success; otherwise the remote message is passed back.
            if (apiRes.code == 0)
            {
                sResult.IsSuccess = true;
                sResult.errorDesc = "操作成功";
            }
            else
            {
                sResult.IsSuccess = false;
                sResult.errorDesc = apiRes.msg;
            }
            return sResult;
        }
    }
}
