/*
 * Turns purchase-in records from the 聚水潭 platform into ERP purchase receipts (ErpReceipt) and
 * tracks each record in a GYAPIBillDownloadLog row keyed by ModuleId "PurchaseArrive" and the
 * record's io_id. Download asks the platform for a page of records, then sends each one through
 * CreadeDownloadBill. CreadeDownloadBill checks the log and any receipt already stored, then
 * either skips the record, reports the existing receipt, or rebuilds it. New receipts come from
 * CreadeReceipt, which maps the record's warehouse, supplier and SKUs onto ERP data. Each path
 * returns a SynchResult whose "BillData" table maps io_id to the ERP receipt id.
 */
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.Jst.Entities.Request.Purchase;
using ECApi.Jst.Entities.Response.Purchase;
using ECApi.Jst.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using ComradeSoft.SqlClient;
using System.Data;
using ComradeSoft.Common;

namespace ECApi.Jst.Synch
{
    /// <summary>
    /// 采购入库  入库单(jushuitan.purchasein.query)
    /// </summary>
    public class PurchaseArrive : ISynch, ICreadeDownloadBill
    {
        #region ICreadeDownloadBill 成员
        /// <summary>
        /// 生成下载应用单据
        /// </summary>
        /// <param name="billData">下载数据</param>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            // Result table with one row per produced bill: source io_id, bill type tag, ERP
            // receipt id. Download copies these rows into its combined result.
            DataTable dtBill = new DataTable();
            dtBill.Columns.Add("yBillId", typeof(string));
            dtBill.Columns.Add("billType", typeof(string));
            dtBill.Columns.Add("billId", typeof(string));
            SQLHelper sh = new SQLHelper();

            SynchResult result = new SynchResult();

            PurchaseInQueryResponseItem inPurchaseData = null;
            try
            {
                // A record passed in as an object (as Download does) is used directly; otherwise
                // it is deserialized from objJson.
                if (billData.objData != null)
                    inPurchaseData = billData.objData as PurchaseInQueryResponseItem;
                else
                    inPurchaseData = JsonConvert.DeserializeObject<PurchaseInQueryResponseItem>(billData.objJson);

                // Fills objJson when only objData was supplied, so the log rows written below
                // always store the record body.
                if (string.IsNullOrWhiteSpace(billData.objJson))
                    billData.objJson = JsonConvert.SerializeObject(inPurchaseData);

                // A record without io_id can't be keyed in the log or matched to a receipt, so it
                // is rejected here.
                if (inPurchaseData == null || inPurchaseData.io_id == null)
                {
                    // The raw body is logged under a timestamp as ModuleCode, because there is no
                    // io_id to use. This only happens when the caller gave no ModuleCode.
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        GYAPIBillDownloadLog billDownloadLog = new GYAPIBillDownloadLog()
                        {
                            ModuleId = "PurchaseArrive",
                            ModuleCode = System.DateTime.Now.ToString("yyyyMMddHHmmsss"),
                            ModuleBody = billData.objJson,
                            DownloadTime = System.DateTime.Now,
                            PlatformType = EcPlatformType.聚水潭.ToString(),
                        };
                        EntityHelper.InsertByEntity(billDownloadLog);
                    }
                    result.IsSuccess = false;
                    result.errorDesc = "数据解析失败";
                    return result;
                }

                // 查询是否已存在单据下载日志
                GYAPIBillDownloadLog downloadLog = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>(
                    "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                    new { ModuleId = "PurchaseArrive", ModuleCode = inPurchaseData.io_id },
                    null);
                // The log row is created before any receipt work. The UpdateEntity calls later,
                // including the one in the catch block, match on ModuleId/ModuleCode and would
                // change nothing without it.
                if (downloadLog == null)
                {
                    downloadLog = new GYAPIBillDownloadLog()
                    {
                        ModuleId = "PurchaseArrive",
                        ModuleCode = inPurchaseData.io_id,
                        ModuleBody = billData.objJson,
                        DownloadTime = System.DateTime.Now,
                        PlatformType = EcPlatformType.聚水潭.ToString(),
                    };
                    EntityHelper.InsertByEntity(downloadLog);
                }
                // 查询是否生成单据
                ErpReceipt receiptBill = EntityHelper.GetEntityByWhere_NoLock<ErpReceipt>("WHERE ManualNo = @ManualNo", new { ManualNo = inPurchaseData.io_id }, null);
                // A log marked successful means the receipt was already processed. It is only
                // rebuilt when CheckBillData finds the stored quantities lower than the incoming
                // ones.
                if (downloadLog.IsSuccee)
                {
                    if (!CheckBillData(inPurchaseData, receiptBill))
                    {
                        // One batch removes the receipt, its stock and payable rows, and resets
                        // the log row to unsuccessful with the new body. Setting receiptBill to
                        // null then lets control reach CreadeReceipt below.
                        string sql = " DELETE FROM dbo.ErpReceipt WHERE ReceiptId = @ReceiptId";
                        sql += " DELETE FROM dbo.ErpWarehouseStock WHERE BillType = 'ErpReceipt' AND BillId = @ReceiptId";
                        sql += " DELETE FROM dbo.ErpFnPayable WHERE BillType = 'ErpReceipt' AND BillId = @ReceiptId";
                        sql += " UPDATE dbo.GYAPIBillDownloadLog SET IsSuccee = 0,ExceptionMsg = '单据变动重新生成',ModuleBody = @ModuleBody WHERE BillType = 'ErpReceipt' AND BillId = @ReceiptId";
                        sh.ExecuteScalar(sql, new { ReceiptId = receiptBill.ReceiptId, ModuleBody = billData.objJson });
                        receiptBill = null;
                    }
                    else
                    {
                        // Successful but with no BillData, so Download adds no row for this
                        // record.
                        result.IsSuccess = true;
                        result.errorDesc = "单据已操作";
                        return result;
                    }
                }

                // A receipt exists but the log is not marked successful, so no new receipt is
                // created. The log is pointed at the existing receipt id and that id is reported.
                if (receiptBill != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = false,
                        BillType = "ErpReceipt",
                        BillSummary = "采购收货单",
                        BillId = receiptBill.ReceiptId,
                        ExceptionMsg = "单据已生成，未审核"
                    },
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                        new { ModuleId = "PurchaseArrive", ModuleCode = inPurchaseData.io_id });

                    dtBill.Rows.Add(inPurchaseData.io_id, "ErpReceipt1", receiptBill.ReceiptId);
                    result.IsSuccess = true;
                    result.errorDesc = "单据已生成,请检查数据";
                    result.AddDatas(new { BillData = dtBill });
                    return result;
                }

                // Throws on any unmapped warehouse, supplier or SKU; the catch block then writes
                // the message into the log row.
                string ReceiptId = CreadeReceipt(inPurchaseData, billData.BranchId);

                dtBill.Rows.Add(inPurchaseData.io_id, "ErpReceipt1", ReceiptId);
                // With the single row added just above, the joined value is just that receipt id.
                string billIds = dtBill.Comrade_Join("billId", ",");
                EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                {
                    IsSuccee = false,
                    BillType = "ErpReceipt",
                    BillSummary = "采购收货单",
                    BillId = billIds,
                    ExceptionMsg = "单据已生成，未审核"
                },
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                        new { ModuleId = "PurchaseArrive", ModuleCode = inPurchaseData.io_id });

                result.IsSuccess = true;
                result.errorDesc = "操作成功";
                result.AddDatas(new { BillData = dtBill });
                return result;
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.errorDesc = ex.Message;

                // The log is only updated when the record was parsed; if deserialization itself
                // threw, there is no io_id to match on.
                if (inPurchaseData != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = false,
                        ExceptionMsg = ex.Message,
                    },
                       "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                       new { ModuleId = "PurchaseArrive", ModuleCode = inPurchaseData.io_id });
                }
                return result;
            }
        }
        #endregion

        #region ISynch 成员
        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="synchDownload">参数</param>
        /// <returns></returns>
        public SynchResult Download(SynchDownload synchDownload)
        {
            // Collects the BillData rows of every record on this page, plus one error row per
            // failed record.
            DataTable dtBill = new DataTable();
            dtBill.Columns.Add("yBillId", typeof(string));
            dtBill.Columns.Add("billType", typeof(string));
            dtBill.Columns.Add("billId", typeof(string));

            PurchaseInQueryRequest request = new PurchaseInQueryRequest();
            request.BranchId = synchDownload.BranchId;
            request.page_index = synchDownload.PageIndex;
            request.page_size = synchDownload.PageSize;
            // The optional filters come from the caller's where-items. BillId may hold several
            // purchase order ids separated by commas, for example "A,B", which becomes ["A","B"].
            if (synchDownload.ContainsKey("BeginModifiedTime"))
                request.modified_begin = synchDownload.GetWhereItem_Date("BeginModifiedTime");
            if (synchDownload.ContainsKey("EndModifiedTime"))
                request.modified_end = synchDownload.GetWhereItem_Date("EndModifiedTime");
            if (synchDownload.ContainsKey("BillId"))
                request.po_ids = synchDownload.GetWhereItem_String("BillId", "").Split(',').ToList();

            SynchResult result = new SynchResult();
            PurchaseInQueryResponse resp = RequestUtility.PostGetJson<PurchaseInQueryResponse>(request);

            // Any nonzero platform code is a failure; the code and message are passed back
            // unchanged and nothing is processed.
            if (resp.code != 0)
            {
                result.IsSuccess = false;
                result.errorCode = resp.code.ToString();
                result.errorDesc = resp.msg;
                return result;
            }
            result.IsSuccess = true;

            // An empty page still counts as success, but the result then carries no HasNext or
            // BillData.
            if (resp.datas == null || resp.datas.Count == 0)
                return result;

            foreach (PurchaseInQueryResponseItem item in resp.datas)
            {
                DBillData billData = new DBillData();
                billData.BranchId = synchDownload.BranchId;
                billData.objData = item;
                // Both the object and its JSON are supplied, so CreadeDownloadBill skips
                // deserializing and still logs the body.
                billData.objJson = JsonConvert.SerializeObject(item);
                SynchResult billResult = CreadeDownloadBill(billData);
                if (billResult.IsSuccess)
                {
                    DataTable dtR = billResult.GetData<DataTable>("BillData");
                    if (dtR != null && dtR.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtR.Rows)
                        {
                            dtBill.Rows.Add(dr["yBillId"], dr["billType"], dr["billId"]);
                        }
                    }
                }
                else
                {
                    // Failures go into the same table with type "ErrorBill", and the error text
                    // sits in the billId column.
                    dtBill.Rows.Add(item.io_id, "ErrorBill", billResult.errorDesc);
                }
            }
            // HasNext comes from the platform so the caller can decide whether to request the next
            // page.
            result.AddDatas(new { HasNext = resp.has_next, BillData = dtBill });
            return result;
        }

        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="synchRequest">参数</param>
        /// <returns></returns>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            // Only downloading is implemented for purchase-in records.
            throw new NotSupportedException();
        }
        #endregion

        /// <summary>
        /// 采购入库
        /// </summary>
        /// <param name="inPurchaseData"></param>
        /// <param name="BranchId"></param>
        public string CreadeReceipt(PurchaseInQueryResponseItem inPurchaseData, long BranchId)
        {
            // 1.仓库
            GYAPIWarehouse warehouse = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", inPurchaseData.wms_co_id + "_" + inPurchaseData.wh_id);
            // The warehouse mapping key is "<wms_co_id>_<wh_id>". A missing mapping, or one
            // without a WarehouseId, stops the receipt.
            if (warehouse == null || string.IsNullOrWhiteSpace(warehouse.WarehouseId))
                throw new Exception("找不到对应的仓库单位:" + inPurchaseData.warehouse);

            //2.供应商
            string SupplyId = "";
            // If the record names a supplier, that supplier must be mapped. If it names none, the
            // branch's configured default supplier code is used instead.
            if (!string.IsNullOrWhiteSpace(inPurchaseData.supplier_id))
            {
                GYAPISupply gySupply = EntityHelper.GetEntityByField<GYAPISupply>("GyCode", inPurchaseData.supplier_id);
                if (gySupply == null || string.IsNullOrWhiteSpace(gySupply.SupplyId))
                    throw new Exception("找不到对应的供应商单位:" + inPurchaseData.supplier_id);
                SupplyId = gySupply.SupplyId;
            }
            else
            {
                string defaultSupplyCode = ECApiUtils.GetGyOptionByBranchId("默认供应商编号", BranchId);
                ErpSupply defErpSupply = EntityHelper.GetEntityByField<ErpSupply>("SupplyCode", defaultSupplyCode);
                if (defErpSupply == null || string.IsNullOrWhiteSpace(defErpSupply.SupplyId))
                    throw new Exception("请设置默认供应商信息.模块-API参数设置");
                SupplyId = defErpSupply.SupplyId;
            }

            // 物料
            var skus = inPurchaseData.items;
            // All SKU ids are looked up in one call; the returned table is then searched per item
            // by its GYSku_code column.
            string sku_codes = skus.Comrade_Join("sku_id", ",", true);
            DataTable goods = ECApiUtils.GetGoodsInfoBySkus(sku_codes);
            //3.生成单据
            string ReceiptId = SingletonUtils.GetInstance().GetNo("ErpReceipt", BranchId);
            ErpReceipt receipt = new ErpReceipt()
            {
                ReceiptId = ReceiptId,
                ManualNo = inPurchaseData.io_id,
                WarehouseId = warehouse.WarehouseId,
                ReceiptDate = inPurchaseData.io_date.ToDateNoNull(),
                Type = 1,
                BillSource = "电商",
                SupplyId = SupplyId,
                Remark = inPurchaseData.remark,

                BranchId = BranchId,
                CodingCode = "StartNode1",
                CodingCodeText = "未提交",
                WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("采购收货单审结", BranchId).WorkflowId,
                CreateTime = DateTime.Now,
                CreateUserName = "聚水潭下载",
                UpdateTime = DateTime.Now,
                UpdateUserName = "聚水潭下载"
            };
            List<ErpReceiptGoods> receiptGoodsList = new List<ErpReceiptGoods>();
            // Sequence number for line ids. It only advances when a new goods line is added, so
            // merged SKUs use no number.
            int itemCount = 1;
            foreach (var skuItem in skus)
            {
                // Single quotes are doubled because the SKU is inserted into a DataTable.Select
                // filter string. If several rows match, the first is used.
                var goodsRows = goods.Select("GYSku_code = '" + ("" + skuItem.sku_id).Replace("'", "''") + "'");
                if (goodsRows == null || goodsRows.Length == 0)
                    throw new Exception("找不到Sku：" + skuItem.sku_id + "，对应商品信息");
                var goodsRow = goodsRows[0];

                ErpReceiptGoods goodsTemp = goodsRow.Comrade_ToObject<ErpReceiptGoods>();
                goodsTemp.Quantity = skuItem.qty.ToDecimal();
                // Lines are merged by GoodsId. If two items map to the same goods with qty 3 and
                // 2, one line with Quantity 5 results, holding two detail rows of 3 and 2.
                var line = receiptGoodsList.Find(p => p.GoodsId == goodsTemp.GoodsId);
                if (line == null)
                {
                    goodsTemp.ReceiptGoodsId = ECApiUtils.GetBillGoodsId(ReceiptId, itemCount);
                    goodsTemp.PurchaseID = inPurchaseData.po_id;
                    // Price is the platform cost price. Discount is Price / UnitPrice, e.g. 8 / 10
                    // = 0.8, and is set to 0 when UnitPrice is 0 to avoid dividing by zero.
                    goodsTemp.Price = skuItem.cost_price.ToDecimal();
                    goodsTemp.CostPrice = 0;
                    if (goodsTemp.UnitPrice == 0)
                        goodsTemp.Discount = 0;
                    else
                        goodsTemp.Discount = goodsTemp.Price / goodsTemp.UnitPrice;

                    goodsTemp.GoodsDetails = new List<ErpReceiptGoodsDetail>();
                    itemCount++;
                    receiptGoodsList.Add(goodsTemp);
                }
                else
                {
                    line.Quantity = goodsTemp.Quantity + line.Quantity;
                    goodsTemp = line;
                }
                // Each item adds its own detail row with its own quantity. The row is attached to
                // the merged line through that line's ReceiptGoodsId.
                ErpReceiptGoodsDetail receiptGoodsDetail = goodsRow.Comrade_ToObject<ErpReceiptGoodsDetail>();
                receiptGoodsDetail.Quantity = skuItem.qty.ToDecimal();
                receiptGoodsDetail.ReceiptGoodsId = goodsTemp.ReceiptGoodsId;
                goodsTemp.GoodsDetails.Add(receiptGoodsDetail);
            }
            receipt.Goodss = receiptGoodsList;
            // 保存单据
            EntityHelper.InsertByEntity(receipt, true);
            return ReceiptId;
        }

        /// <summary>
        /// Compares the total quantity stored on the receipt's lines with the total qty of the
        /// incoming items. It returns false only when the stored total is lower: stored 10 against
        /// incoming 12 gives false, and the receipt is rebuilt; stored 12 against incoming 10 gives
        /// true, and it is kept.
        /// </summary>
        private bool CheckBillData(PurchaseInQueryResponseItem inPurchaseData, ErpReceipt ReceiptBill)
        {
            var sql = "SELECT SUM(Quantity) FROM dbo.ErpReceiptGoods WHERE ReceiptId = @ReceiptId";
            int sqty = new SQLHelper().ExecuteScalar_Int(sql, new { ReceiptId = ReceiptBill.ReceiptId });

            int iqty = inPurchaseData.items.Sum(p => p.qty);

            if (sqty < iqty)
            {
                return false;
            }
            return true;
        }
    }
}
