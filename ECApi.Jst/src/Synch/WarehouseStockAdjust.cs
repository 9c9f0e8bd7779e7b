/*
 * Pulls confirmed stock-count documents from the remote interface one page at a time and turns
 * each into a local ErpStockAdjust bill. Download hands every item to CreadeDownloadBill. That
 * method uses a GYAPIBillDownloadLog row, keyed by ModuleId "WarehouseStockAdjust" and the count's
 * io_id, to skip counts already handled and to record each outcome. CreadeStockAdjust maps the
 * warehouse and SKUs, merges lines by GoodsId and inserts the bill. Results go back as rows of
 * yBillId, billType and billId. Upload is refused.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.Jst;
using ECApi.Jst.Entities;
using ECApi.Jst.Entities.Request.Stock;
using ECApi.Jst.Entities.Response.Stock;
using ECApi.Jst.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ECApi.Jst.Synch
{
    public class WarehouseStockAdjust : ISynch, ICreadeDownloadBill
    {
        /// <summary>
        /// Handles a single count document: it parses the document, checks the download log, reuses
        /// or creates the bill, then marks the log. It returns success for already-done counts too,
        /// so running the same page again creates no duplicates.
        /// </summary>
        public ECApi.Base.SynchResult CreadeDownloadBill(ECApi.Base.DBillData billData)
        {
            // This shape (source io_id, local bill type, local bill id) is what Download reads
            // back through GetData<DataTable>("BillData").
            DataTable dtDownBills = new DataTable();
            dtDownBills.Columns.Add("yBillId", typeof(long));
            dtDownBills.Columns.Add("billType", typeof(string));
            dtDownBills.Columns.Add("billId", typeof(string));
            SQLHelper sqlHelper = new SQLHelper();
            SynchResult sResult = new SynchResult();
            // Declared outside the try so the catch block can still mark the log row for this
            // io_id.
            InventoryCountQueryResponseItem inventoryCountQueryData = null;
            try
            {
                // A ready object takes precedence over the JSON. If objData is not this type, the
                // `as` cast gives null and the document falls into the parse-failure branch below.
                if (billData.objData != null)
                    inventoryCountQueryData = billData.objData as InventoryCountQueryResponseItem;
                else
                    inventoryCountQueryData = JsonConvert.DeserializeObject<InventoryCountQueryResponseItem>(billData.objJson);
                // Makes sure the log gets a JSON body, even when the caller passed only objData.
                if (string.IsNullOrWhiteSpace(billData.objJson))
                    billData.objJson = JsonConvert.SerializeObject(inventoryCountQueryData);
                // A null result or an io_id of 0 counts as unparsable, because there is no id to
                // key the log or the bill on.
                if (inventoryCountQueryData == null || inventoryCountQueryData.io_id == 0)
                {
                    // The raw payload is logged only when no ModuleCode was supplied. A timestamp
                    // stands in for the missing io_id.
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        GYAPIBillDownloadLog logEntity = new GYAPIBillDownloadLog();
                        logEntity.ModuleId = "WarehouseStockAdjust";
                        logEntity.ModuleCode = DateTime.Now.ToString("yyyyMMddHHmmsss");
                        logEntity.ModuleBody = billData.objJson;
                        logEntity.DownloadTime = DateTime.Now;
                        logEntity.PlatformType = EcPlatformType.THJ.ToString();
                        EntityHelper.InsertByEntity(logEntity);
                    }
                    sResult.IsSuccess = false;
                    sResult.errorDesc = "数据解析失败";
                    return sResult;
                }
                //判断单据是否下载过
                GYAPIBillDownloadLog downloadLog = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode"
                    , new { ModuleId = "WarehouseStockAdjust", ModuleCode = inventoryCountQueryData.io_id });
                // On first sight of this io_id a log row is inserted, so the UpdateEntity calls
                // further down have a row to change.
                if (downloadLog == null)
                {
                    downloadLog = new GYAPIBillDownloadLog();
                    downloadLog.ModuleId = "WarehouseStockAdjust";
                    downloadLog.ModuleCode = inventoryCountQueryData.io_id.ToString();
                    downloadLog.ModuleBody = billData.objJson;
                    downloadLog.DownloadTime = DateTime.Now;
                    downloadLog.PlatformType = EcPlatformType.THJ.ToString();
                    EntityHelper.InsertByEntity(downloadLog);
                }
                // IsSuccee is set only after a bill was created and recorded. The count is
                // reported as done without creating anything.
                if (downloadLog.IsSuccee)
                {
                    sResult.IsSuccess = true;
                    sResult.errorDesc = "单据已操作";
                    return sResult;
                }
                // ManualNo holds the io_id (CreadeStockAdjust sets it). A match means the bill
                // exists but the log was never marked successful.
                ErpStockAdjust sBillData = EntityHelper.GetEntityByWhere_NoLock<ErpStockAdjust>("WHERE ManualNo = @ManualNo", new { ManualNo = inventoryCountQueryData.io_id.ToString() });
                if (sBillData != null)
                {
                    // Records the existing bill id but leaves IsSuccee false, so the count stays
                    // open and the same bill is reported again next time.
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = false,
                        BillType = "ErpStockAdjust",
                        BillSummary = "库存调整单",
                        BillId = sBillData.StockAdjustID,
                        ExceptionMsg = "单据已生成，未提交"
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode"
                   , new { ModuleId = "WarehouseStockAdjust", ModuleCode = inventoryCountQueryData.io_id });
                    sResult.IsSuccess = true;
                    sResult.errorDesc = "单据已生成,请检查数据";
                    dtDownBills.Rows.Add(inventoryCountQueryData.io_id, "ErpStockAdjust", sBillData.StockAdjustID);
                    sResult.AddDatas(new { BillData = dtDownBills });
                    return sResult;
                }
                else
                {
                    // Throws if the warehouse or any SKU cannot be mapped. The catch below then
                    // records the message, and no success mark is written.
                    string sid = CreadeStockAdjust(inventoryCountQueryData, billData.BranchId);
                    dtDownBills.Rows.Add(inventoryCountQueryData.io_id, "ErpStockAdjust", sid);
                }
                // There is only one row at this point, so billIds is just the new bill id.
                string billIds = dtDownBills.Comrade_Join("billId", ",");
                EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                {
                    IsSuccee = true,
                    BillType = "ErpStockAdjust",
                    BillSummary = "库存调整单",
                    BillId = billIds
                }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode"
                 , new { ModuleId = "WarehouseStockAdjust", ModuleCode = inventoryCountQueryData.io_id });
                sResult.IsSuccess = true;
                sResult.errorDesc = "操作成功";
                sResult.AddDatas(new { BillData = dtDownBills });
                return sResult;
            }
            catch (Exception ex)
            {
                sResult.IsSuccess = false;
                sResult.errorDesc = ex.Message;
                // Without a parsed item there is no io_id to find the log row, so only the
                // returned result carries the error.
                if (inventoryCountQueryData != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = false,
                        ExceptionMsg = ex.Message
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode"
               , new { ModuleId = "WarehouseStockAdjust", ModuleCode = inventoryCountQueryData.io_id });
                }
                return sResult;
            }
        }
        /// <summary>
        /// Builds and inserts one stock-adjust bill with goods lines and per-SKU detail rows, then
        /// returns the new bill number. Every lookup that can fail throws before the insert, so a
        /// failed count leaves no partial bill.
        /// </summary>
        private string CreadeStockAdjust(InventoryCountQueryResponseItem inventoryCountQueryData, long branchId)
        {
            // Warehouse key is "wms_co_id_wh_id"; e.g. wms_co_id 1001 and wh_id 2 give "1001_2".
            // It is matched against GYAPIWarehouse.GyCode.
            string wareCode = inventoryCountQueryData.wms_co_id.ToString() + "_" + inventoryCountQueryData.wh_id.ToString();
            GYAPIWarehouse sWarehouse = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", wareCode);
            if (sWarehouse == null || string.IsNullOrWhiteSpace(sWarehouse.WarehouseId))
                throw new Exception("找不到对应的仓库单位:" + inventoryCountQueryData.warehouse);
            //获取商品信息
            List<InventoryCountQueryResponseSkuItem> sSkus = inventoryCountQueryData.items;
            string sSkuCodes = sSkus.Comrade_Join("sku_id", ",", true);
            // Fetches goods data for all SKUs in one call; the loop below picks rows out of this
            // table by GYSku_code.
            DataTable dtGoods = ECApiUtils.GetGoodsInfoBySkus(sSkuCodes);
            DataTable dtBillGoodsIds = dtGoods.DefaultView.ToTable(true, "GoodsId");
            // The branch-scoped bill number serves as StockAdjustID and as the base for every
            // goods-line id.
            string sBillId = SingletonUtils.GetInstance().GetNo("ErpStockAdjust", branchId);
            ErpStockAdjust sStockAdjust = new ErpStockAdjust();
            sStockAdjust.StockAdjustID = sBillId;
            sStockAdjust.WarehouseId = sWarehouse.WarehouseId;
            sStockAdjust.AdjustDate = DataConverter.ToDateNoNull(inventoryCountQueryData.io_date);
            sStockAdjust.ManualNo = inventoryCountQueryData.io_id.ToString();
            sStockAdjust.BranchId = branchId;
            // The new bill starts in the first workflow node, not submitted. This matches the
            // "单据已生成，未提交" state CreadeDownloadBill records for an existing bill.
            sStockAdjust.CodingCode = "StartNode1";
            sStockAdjust.CodingCodeText = "未提交";
            sStockAdjust.BillSource = "电商";
            // The approval workflow is looked up by name for the branch; anything thrown here
            // reaches CreadeDownloadBill's catch.
            sStockAdjust.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("库存调整单审核", branchId).WorkflowId;
            sStockAdjust.CreateTime = DateTime.Now;
            sStockAdjust.CreateUserId = 0;
            sStockAdjust.CreateUserName = "聚水潭下载";
            sStockAdjust.UpdateTime = DateTime.Now;
            sStockAdjust.UpdateUserId = 0;
            sStockAdjust.UpdateUserName = "聚水潭下载";
            List<ErpStockAdjustGoods> sGoodss = new List<ErpStockAdjustGoods>();
            // Line counter; it advances only when a new GoodsId line is added, so line ids stay
            // consecutive.
            int i = 1;
            foreach (InventoryCountQueryResponseSkuItem item in sSkus)
            {
                // Single quotes are doubled to keep the Select filter valid, and a null sku_id is
                // matched as an empty string. Only the first matching row is used.
                DataRow[] sGoodTempRows = dtGoods.Select("GYSku_code = '" + (item.sku_id ?? "").Replace("'", "''") + "'");
                if (sGoodTempRows == null || sGoodTempRows.Length == 0)
                    throw new Exception("找不到Sku：" + item.sku_id + "，对应商品信息");
                DataRow sGoodRow = sGoodTempRows[0];
                long goodsId = DataConverter.ToLong(sGoodRow["GoodsId"], 0L);
                long colorId = DataConverter.ToLong(sGoodRow["ColorId"], 0L);
                long sizeId = DataConverter.ToLong(sGoodRow["SizeId"], 0L);
                long specId = DataConverter.ToLong(sGoodRow["SpecId"], 0L);
                // Copies the goods fields from the looked-up row; the quantity is then replaced by
                // the counted qty.
                ErpStockAdjustGoods goodsTemp = sGoodRow.Comrade_ToObject<ErpStockAdjustGoods>();
                goodsTemp.Quantity = DataConverter.ToDecimal(item.qty);
                // SKUs of the same goods share one line with summed quantity, while each SKU keeps
                // its own detail row. Example: two SKUs of GoodsId 5 with qty 3 and -1 give one
                // line with 2 and details 3 and -1.
                ErpStockAdjustGoods existingGoods = sGoodss.Find(p => p.GoodsId == goodsTemp.GoodsId);
                if (existingGoods == null)
                {
                    goodsTemp.StockAdjustGoodsID = ECApiUtils.GetBillGoodsId(sBillId, i);
                    goodsTemp.GoodsDetails = new List<ErpStockAdjustGoodsDetail>();
                    i++;
                    sGoodss.Add(goodsTemp);
                }
                else
                {
                    existingGoods.Quantity = goodsTemp.Quantity + existingGoods.Quantity;
                    // Points goodsTemp at the existing line so the detail row below attaches to
                    // it.
                    goodsTemp = existingGoods;
                }
                ErpStockAdjustGoodsDetail goodDetailTemp = sGoodRow.Comrade_ToObject<ErpStockAdjustGoodsDetail>();
                goodDetailTemp.Quantity = DataConverter.ToDecimal(item.qty);
                // Links the detail to its parent line by the parent's StockAdjustGoodsID.
                goodDetailTemp.StockAdjustGoodsID = goodsTemp.StockAdjustGoodsID;
                goodsTemp.GoodsDetails.Add(goodDetailTemp);
            }
            sStockAdjust.Goodss = sGoodss;
            // Header and goods are inserted only after every SKU resolved.
            EntityHelper.InsertByEntity(sStockAdjust, true);
            return sBillId;
        }
        /// <summary>
        /// Requests one page of counts, passes each to CreadeDownloadBill and gathers the rows.
        /// Paging comes from the caller, who checks HasNext.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            DataTable dtDownBills = new DataTable();
            dtDownBills.Columns.Add("yBillId", typeof(long));
            dtDownBills.Columns.Add("billType", typeof(string));
            dtDownBills.Columns.Add("billId", typeof(string));
            InventoryCountQueryRequest apiRequest = new InventoryCountQueryRequest();
            // Assigning BranchId first loads the branch's credentials and URL onto the request.
            apiRequest.BranchId = synchDownload.BranchId;
            apiRequest.page_index = synchDownload.PageIndex;
            apiRequest.page_size = synchDownload.PageSize;
            if (synchDownload.ContainsKey("BeginModifiedTime"))
                apiRequest.modified_begin = synchDownload.GetWhereItem_String("BeginModifiedTime");
            if (synchDownload.ContainsKey("EndModifiedTime"))
                apiRequest.modified_end = synchDownload.GetWhereItem_String("EndModifiedTime");
            if (synchDownload.ContainsKey("BillId"))
                apiRequest.io_ids = synchDownload.GetWhereItem_String("BillId");
            // Only confirmed counts are requested, so unfinished counts never become bills.
            apiRequest.status = "Confirmed";
            SynchResult sResult = new SynchResult();
            InventoryCountQueryResponse apiRes = RequestUtility.PostGetJson<InventoryCountQueryResponse>(apiRequest);
            // A non-zero code means the remote call failed. Its code and message are passed back
            // and nothing is processed.
            if (apiRes.code != 0)
            {
                sResult.IsSuccess = false;
                sResult.errorCode = apiRes.code.ToString();
                sResult.errorDesc = apiRes.msg;
                return sResult;
            }
            sResult.IsSuccess = true;
            // An empty page is a success with no data, and no HasNext is returned.
            if (apiRes.datas == null || apiRes.datas.Count == 0)
                return sResult;
            foreach (InventoryCountQueryResponseItem d in apiRes.datas)
            {
                DBillData sData = new DBillData();
                sData.BranchId = synchDownload.BranchId;
                sData.objData = d;
                sData.objJson = JsonConvert.SerializeObject(d);
                // Each count is handled on its own, so one failure does not stop the rest of the
                // page.
                SynchResult sResultTemp = CreadeDownloadBill(sData);
                if (sResultTemp.IsSuccess)
                {
                    DataTable dtSBill = sResultTemp.GetData<DataTable>("BillData");
                    if (dtSBill != null && dtSBill.Rows.Count > 0)
                    {
                        foreach (DataRow row in dtSBill.Rows)
                        {
                            dtDownBills.Rows.Add(row["yBillId"], row["billType"], row["billId"]);
                        }
                    }
                }
                else
                {
                    // Failed counts are reported as billType "ErrorBill", with the error text in
                    // the billId column.
                    dtDownBills.Rows.Add(d.io_id, "ErrorBill", sResultTemp.errorDesc);
                }
            }
            // HasNext tells the caller whether to ask for another page.
            sResult.AddDatas(new
            {
                HasNext = apiRes.has_next,
                Data = dtDownBills
            });
            return sResult;
        }

        /// <summary>
        /// Always refuses: stock adjustments are only downloaded.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult sResult = new SynchResult();
            sResult.IsSuccess = false;
            sResult.errorDesc = "不支持上传";
            return sResult;
        }
    }
}
