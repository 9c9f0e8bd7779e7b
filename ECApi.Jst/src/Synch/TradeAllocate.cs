/*
 * Downloads confirmed warehouse transfer-out records from a remote stock API and turns each into a
 * local outbound bill with goods lines and per-SKU detail rows. Download requests one page,
 * filters the records by status, type and the branch's warehouses, and passes each survivor to
 * CreadeDownloadBill. CreadeDownloadBill keeps one GYAPIBillDownloadLog row per transfer, keyed by
 * ModuleId "TradeAllocate" and ModuleCode io_id, and uses it with the bill's ManualNo to decide
 * whether to skip, repair the log, regenerate or create. CheckBillData compares stored and remote
 * quantities, and CreadeOutbound maps warehouses and SKUs and inserts the bill.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.Jst.Entities.Request.Stock;
using ECApi.Jst.Entities.Response.Stock;
using ECApi.Jst.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ComradeSoft.Common;

namespace ECApi.Jst.Synch
{
    /// <summary>
    /// CreadeDownloadBill is public and is also what Download calls for every record that passes
    /// its filters.
    /// </summary>
    public class TradeAllocate : ISynch, ICreadeDownloadBill
    {
        /// <summary>
        /// Converts one transfer record into an outbound bill; only a fresh creation returns a
        /// BillData table row of (transfer id, "ErpOutbound", new bill id).
        /// </summary>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            // Same three-column shape that Download copies rows from, so both tables line up.
            DataTable billTable = new DataTable();
            billTable.Columns.Add("yBillId", typeof(long));
            billTable.Columns.Add("billType", typeof(string));
            billTable.Columns.Add("billId", typeof(string));

            SQLHelper sqlHelper = new SQLHelper();

            SynchResult synchResult = new SynchResult();
            AllocateQueryResponseItem allocateQueryItem = null;
            try
            {
                // objData wins over objJson; if objData is not an AllocateQueryResponseItem the
                // as-cast yields null and the record is treated as unparseable.
                if (billData.objData != null)
                    allocateQueryItem = billData.objData as AllocateQueryResponseItem;
                else
                    allocateQueryItem = JsonConvert.DeserializeObject<AllocateQueryResponseItem>(billData.objJson);

                // When only objData was given its JSON is produced here, so the log rows below
                // always store a body.
                if (string.IsNullOrWhiteSpace(billData.objJson)) billData.objJson = JsonConvert.SerializeObject(allocateQueryItem);
                if (allocateQueryItem == null || allocateQueryItem.io_id == "")
                {
                    // Only when the caller gave no ModuleCode is a timestamp-keyed log row
                    // written, keeping the unparsed payload for inspection.
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        GYAPIBillDownloadLog logEntity = new GYAPIBillDownloadLog();
                        logEntity.ModuleId = "TradeAllocate";
                        logEntity.ModuleCode = System.DateTime.Now.ToString("yyyyMMddHHmmsss");
                        logEntity.ModuleBody = billData.objJson;
                        logEntity.DownloadTime = DateTime.Now;
                        logEntity.PlatformType = EcPlatformType.聚水潭.ToString();
                        EntityHelper.InsertByEntity(logEntity);
                    }
                    synchResult.IsSuccess = false;
                    synchResult.errorDesc = "数据解析失败";
                    return synchResult;
                }
                // The log row for this transfer id is looked up, and on first sighting one is
                // inserted with IsSuccee left at its default, so later runs can tell a finished
                // download from a pending or failed one.
                GYAPIBillDownloadLog downLog = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>(
                  "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeAllocate", ModuleCode = allocateQueryItem.io_id });
                if (downLog == null)
                {
                    downLog = new GYAPIBillDownloadLog();
                    downLog.ModuleId = "TradeAllocate";
                    downLog.ModuleCode = allocateQueryItem.io_id.ToString();
                    downLog.ModuleBody = billData.objJson;
                    downLog.DownloadTime = DateTime.Now;
                    downLog.PlatformType = EcPlatformType.聚水潭.ToString();
                    EntityHelper.InsertByEntity(downLog);
                }

                // Outbound bills carry the remote transfer id in ManualNo, which is how an earlier
                // creation is found.
                ErpOutbound OutboundBill = EntityHelper.GetEntityByWhere_NoLock<ErpOutbound>(
                  "WHERE ManualNo = @ManualNo", new { ManualNo = allocateQueryItem.io_id });
                // A log already marked successful means a bill was made before; it is kept unless
                // its quantities now fall short of the remote record.
                if (downLog.IsSuccee)//上次下载是否已成功
                {
                    // CheckBillData and the delete below read OutboundBill.OutboundId, so this
                    // branch relies on the bill named by ManualNo still existing when the log says
                    // success.
                    if (!CheckBillData(allocateQueryItem, OutboundBill))//检验源单是否变动，如果变动则删除原有单据，重新生成单据
                    {
                        //删除已生成的单据 
                        string delSql = " DELETE FROM dbo.ErpOutbound WHERE OutboundId = @OutboundId";
                        // The bill's stock movement rows go with it, and the log is reset to
                        // unsuccessful with the new body, so if re-creation below throws the log
                        // still shows the transfer as not done.
                        delSql += " DELETE FROM dbo.ErpWarehouseStock WHERE BillType = 'ErpOutbound' AND BillId = @OutboundId";
                        delSql += " UPDATE dbo.GYAPIBillDownloadLog SET IsSuccee = 0,ExceptionMsg = '单据变动重新生成',ModuleBody = @ModuleBody WHERE BillType = 'ErpOutbound' AND BillId = @OutboundId";
                        // The statements run as one batch; the scalar result is not used.
                        sqlHelper.ExecuteScalar(delSql, new { OutboundId = OutboundBill.OutboundId, ModuleBody = billData.objJson });

                        ErpReceipt ReceiptBill = EntityHelper.GetEntityByWhere_NoLock<ErpReceipt>(
                         "WHERE ManualNo = @ManualNo", new { ManualNo = allocateQueryItem.io_id });
                        // A receipt with the same ManualNo is removed with its stock rows as well,
                        // so neither side of the transfer keeps the old quantities.
                        if (ReceiptBill != null) //如果已经有入库则单子一起删除，
                        {
                            delSql = " DELETE FROM dbo.ErpReceipt WHERE ReceiptId = @ReceiptId";
                            delSql += " DELETE FROM dbo.ErpWarehouseStock WHERE BillType = 'ErpReceipt' AND BillId = @ReceiptId";
                            sqlHelper.ExecuteScalar(delSql, new { ReceiptId = ReceiptBill.ReceiptId });
                        }
                        // Clearing the reference makes the next check fall through to
                        // CreadeOutbound.
                        OutboundBill = null;//重新生成单据
                    }
                    else
                    {
                        // Unchanged since the last success: reported as success without BillData,
                        // so Download adds no row for it.
                        synchResult.IsSuccess = true;
                        synchResult.errorDesc = "单据已操作";
                        return synchResult;
                    }
                }
                // A bill exists but the log was not marked successful, so the log is pointed at
                // that bill instead of a second bill being created.
                if (OutboundBill != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = true,
                        BillType = "ErpOutbound",
                        BillSummary = "仓库调拨出库单",
                        BillId = OutboundBill.OutboundId
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeAllocate", ModuleCode = allocateQueryItem.io_id });
                    synchResult.IsSuccess = true;
                    synchResult.errorDesc = "单据已生成,请检查数据";
                    return synchResult;
                }
                // Throws when a warehouse or SKU cannot be mapped; the catch below then writes the
                // message onto the log row.
                string erpOutboundId = CreadeOutbound(allocateQueryItem, billData.BranchId);//生成出库单
                billTable.Rows.Add(new object[] { allocateQueryItem.io_id, "ErpOutbound", erpOutboundId });
                // Comma-joins the billId column; with the single row added above it is just the
                // new bill id.
                string idStr = billTable.Comrade_Join("billId", ",");
                // Marks the log done and points it at the new bill, noting that the bill is still
                // unapproved.
                EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                {
                    IsSuccee = true,
                    BillType = "ErpOutbound",
                    BillSummary = "仓库调拨出库单",
                    BillId = idStr,
                    ExceptionMsg = "单据已生成，未审核"
                }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeAllocate", ModuleCode = allocateQueryItem.io_id });

                synchResult.IsSuccess = true;
                synchResult.errorDesc = "操作成功";
                // Download reads this table back through GetData with the key "BillData".
                synchResult.AddDatas(new { BillData = billTable });
                return synchResult;
            }
            catch (Exception ex)
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = ex.Message;

                // Without a parsed item there is no log key to update, so only the returned result
                // carries the error.
                if (allocateQueryItem != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = false,
                        ExceptionMsg = ex.Message
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeAllocate", ModuleCode = allocateQueryItem.io_id });
                }
                return synchResult;
            }
        }

        /// <summary>
        /// Builds the bill header from the transfer, maps each SKU to local goods, merges lines by
        /// GoodsId, and inserts the bill with its lines attached, returning the number taken from
        /// GetNo.
        /// </summary>
        private string CreadeOutbound(AllocateQueryResponseItem allocateQueryItem,long branchId)
        {
            string warehouseCode = allocateQueryItem.wms_co_id;//仓库编码
            // Without link_wms_co_id the receiving warehouse is looked up under the sending
            // company code.
            string linkWarehouseCode = warehouseCode;//入库仓库编码
            if (!string.IsNullOrWhiteSpace(allocateQueryItem.link_wms_co_id))
            {
                linkWarehouseCode = allocateQueryItem.link_wms_co_id;
            }
            // Local warehouses are matched by GyCode "<company code>_<warehouse id>", so wms_co_id
            // "10" with wh_id 1 gives "10_1".
            string gyWarehouseCode = warehouseCode + "_" + allocateQueryItem.wh_id;//出库仓库编码
            string gyInWarehouseCode = linkWarehouseCode + "_" + allocateQueryItem.link_wh_id;//入库仓库编码

            GYAPIWarehouse warehouseInfo = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", gyWarehouseCode);
            GYAPIWarehouse inWarehouseInfo = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", gyInWarehouseCode);
            // Both ends must map to a local warehouse, otherwise the whole record fails with the
            // remote warehouse name in the message.
            if (warehouseInfo == null)
                throw new Exception("找不到对应的调出仓库单位:" + allocateQueryItem.warehouse);

            if (inWarehouseInfo == null)
                throw new Exception("找不到对应的调入仓库单位:" + allocateQueryItem.link_warehouse);

            List<AllocateQueryResponseSkuItem> goodsItems = allocateQueryItem.items;

            // All SKUs are resolved in one lookup and matched row by row in the loop below.
            string skus = goodsItems.Comrade_Join<AllocateQueryResponseSkuItem>("sku_id", ",", true);
            DataTable skuInfos = ECApiUtils.GetGoodsInfoBySkus(skus);

            // Line ids are derived from this bill id and the running lineNumber through
            // GetBillGoodsId.
            string OutboundId = SingletonUtils.GetInstance().GetNo("ErpOutbound", branchId);
            ErpOutbound outboundBill = new ErpOutbound();
            outboundBill.OutboundId = OutboundId;
            outboundBill.WarehouseId = warehouseInfo.WarehouseId;
            outboundBill.InWarehouseId = inWarehouseInfo.WarehouseId;
            // Falls back to today's date at midnight when the remote io_date is null.
            outboundBill.OutboundDate = allocateQueryItem.io_date.HasValue ? allocateQueryItem.io_date.Value : DateTime.Now.Date;
            outboundBill.ManualNo = allocateQueryItem.io_id.ToString();
            outboundBill.BranchId = branchId;
            // New bills start at the first node, unsubmitted, under the branch's transfer-out
            // approval workflow.
            outboundBill.CodingCode = "StartNode1";
            outboundBill.CodingCodeText = "未提交";
            outboundBill.BillSource = "电商";
            outboundBill.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("仓库调拨出库单审核", branchId).WorkflowId;
            outboundBill.CreateTime = DateTime.Now;
            // User id 0 with this name marks the bill as created by the download rather than by a
            // person.
            outboundBill.CreateUserId = 0;
            outboundBill.CreateUserName = "聚水潭下载";
            outboundBill.UpdateTime = DateTime.Now;
            outboundBill.UpdateUserId = 0;
            outboundBill.UpdateUserName = "聚水潭下载";
            List<ErpOutboundGoods> goodsList = new List<ErpOutboundGoods>();
            int lineNumber = 1;
            foreach (AllocateQueryResponseSkuItem goodsItem in goodsItems)
            {
                // Single quotes are doubled so a SKU containing ' cannot break the DataTable
                // filter expression; a null sku_id searches for an empty code.
                DataRow[] goodsInfos = skuInfos.Select("GYSku_code = '" + (goodsItem.sku_id ?? "").Replace("'", "''") + "'");
                if (goodsInfos == null || goodsInfos.Length == 0)
                    throw new Exception("找不到Sku：" + goodsItem.sku_id + "，对应商品信息");
                // Only the first match is used if several rows share the same SKU code.
                var goodsRow = goodsInfos[0];
                long goodsId = DataConverter.ToLong(goodsRow["GoodsId"], 0);
                long colorId = DataConverter.ToLong(goodsRow["ColorId"], 0);
                long sizeId = DataConverter.ToLong(goodsRow["SizeId"], 0);
                long specId = DataConverter.ToLong(goodsRow["SpecId"], 0);

                // Columns of the lookup row are copied onto the line by name, and the price is
                // taken from UnitPrice.
                ErpOutboundGoods goodsTemp = goodsRow.Comrade_ToObject<ErpOutboundGoods>();

                goodsTemp.Quantity = DataConverter.ToDecimal(goodsItem.qty);
                goodsTemp.Price = goodsTemp.UnitPrice;
                goodsTemp.Discount = 1;
                // Lines are merged by GoodsId, so two SKUs of the same goods with qty 2 and 3 make
                // one line with Quantity 5 and two detail rows.
                ErpOutboundGoods tempEntity = goodsList.Find(p => p.GoodsId == goodsTemp.GoodsId);
                if (tempEntity == null)
                {
                    // Only new lines consume a line number, so numbering stays 1, 2, 3 across
                    // merged SKUs.
                    goodsTemp.OutboundGoodsId = ECApiUtils.GetBillGoodsId(OutboundId, lineNumber);
                    goodsTemp.GoodsDetails = new List<ErpOutboundGoodsDetail>();
                    lineNumber++;
                    goodsList.Add(goodsTemp);
                }
                else
                {
                    tempEntity.Quantity = goodsTemp.Quantity + tempEntity.Quantity;
                    goodsTemp = tempEntity;
                }

                // Each SKU keeps its own detail row with its own qty, linked to the possibly
                // merged line's id.
                ErpOutboundGoodsDetail goodsDetailModel = goodsRow.Comrade_ToObject<ErpOutboundGoodsDetail>();
                goodsDetailModel.Quantity = DataConverter.ToDecimal(goodsItem.qty);
                goodsDetailModel.OutboundGoodsId = goodsTemp.OutboundGoodsId;
                goodsTemp.GoodsDetails.Add(goodsDetailModel);
            }
            outboundBill.Goodss = goodsList;
            EntityHelper.InsertByEntity(outboundBill, true);
            return OutboundId;
        }


        /// <summary>
        /// Returns false only when the stored bill's total quantity is less than the sum of remote
        /// item quantities, for example stored 8 against remote 3 + 7 = 10; equal or greater counts
        /// as unchanged.
        /// </summary>
        private bool CheckBillData(AllocateQueryResponseItem allocateQueryItem, ErpOutbound OutboundBill)
        {
            string checkSql = "SELECT SUM(Quantity) FROM dbo.ErpOutboundGoods WHERE OutboundId = @OutboundId";
            int outboundQuantity = new SQLHelper().ExecuteScalar_Int(checkSql, new { OutboundId = OutboundBill.OutboundId });
            int itemsQuantity = allocateQueryItem.items.Sum(p => p.qty);
            if (outboundQuantity < itemsQuantity)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Queries one page of transfers with optional filters, converts each qualifying record,
        /// and returns has_next with a BillData table of created bills and errors so the caller can
        /// page on.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            DataTable billTable = new DataTable();
            billTable.Columns.Add("yBillId", typeof(long));
            billTable.Columns.Add("billType", typeof(string));
            billTable.Columns.Add("billId", typeof(string));

            AllocateQueryRequest allocateQueryRequest = new AllocateQueryRequest();

            allocateQueryRequest.BranchId = synchDownload.BranchId;
            allocateQueryRequest.page_index = synchDownload.PageIndex;
            allocateQueryRequest.page_size = synchDownload.PageSize;
            // Filters are applied only when the caller supplied them; BillId may list several ids
            // separated by commas.
            if (synchDownload.ContainsKey("BeginModifiedTime")) allocateQueryRequest.modified_begin = synchDownload.GetWhereItem_Date("BeginModifiedTime"); //开始修改时间
            if (synchDownload.ContainsKey("EndModifiedTime")) allocateQueryRequest.modified_end = synchDownload.GetWhereItem_Date("EndModifiedTime"); //结束修改时间
            if (synchDownload.ContainsKey("BillId")) allocateQueryRequest.so_ids = synchDownload.GetWhereItem_String("BillId", "").Split(',').ToList(); //单据号

            AllocateQueryResponse allocateQueryRes = RequestUtility.PostGetJson<AllocateQueryResponse>(allocateQueryRequest);
            SynchResult synchResult = new SynchResult();
            synchResult.subErrorDesc = allocateQueryRes.msg;

            // A non-zero code is the remote API's error, and its code and message are passed
            // through unchanged.
            if (allocateQueryRes.code != 0)
            {
                synchResult.IsSuccess = false;
                synchResult.errorCode = allocateQueryRes.code.ToString();
                synchResult.errorDesc = allocateQueryRes.msg;
                return synchResult;
            }
            synchResult.IsSuccess = true;
            // An empty page is a success that carries no data and no has_next.
            if (allocateQueryRes.datas == null || allocateQueryRes.datas.Count == 0) return synchResult;

            // GyCodes of the branch's warehouses, in the same "<company code>_<warehouse id>" form
            // that CreadeOutbound uses.
            List<string> gyCodes = DataUtility.GetGYWarehouse(synchDownload.BranchId);
            foreach (var allocateItem in allocateQueryRes.datas)
            {
                // Only confirmed transfer-out records are made into bills; transfer-in and
                // unconfirmed records are skipped.
                if (allocateItem.status != "Confirmed")
                {
                    continue;
                }
                if (allocateItem.type != "调拨出")
                {
                    continue;//调拨出庫表示生成出库单,调拨入库表示生成入库单
                }

                string warehouseCode = allocateItem.wms_co_id;//仓库编码
                string gyWarehouseCode = warehouseCode + "_" + allocateItem.wh_id;
                // Records whose sending warehouse does not belong to the branch are skipped and
                // leave no row.
                if (gyCodes.FindIndex(p => p == gyWarehouseCode) < 0)
                {
                    continue;//筛选符合系统仓库的单据才进行下载
                }

                DBillData billData = new DBillData();
                billData.BranchId = synchDownload.BranchId;
                // Both the object and its JSON are passed, so CreadeDownloadBill uses the object
                // and logs the JSON.
                billData.objData = allocateItem;
                billData.objJson = (JsonConvert.SerializeObject(allocateItem));
                SynchResult clientResult = CreadeDownloadBill(billData);
                // A success without BillData, such as an unchanged bill, adds nothing.
                if (clientResult.IsSuccess)
                {
                    var orderInfo = clientResult.GetData<DataTable>("BillData");
                    if (orderInfo != null && orderInfo.Rows.Count > 0)
                    {
                        foreach (DataRow row in orderInfo.Rows)
                        {
                            billTable.Rows.Add(new object[] { row["yBillId"], row["billType"], row["billId"] });
                        }
                    }
                }
                else
                {
                    // Failures add a row with billType "ErrorBill" and the error text in the
                    // billId column.
                    billTable.Rows.Add(new object[] { allocateItem.io_id, "ErrorBill", clientResult.errorDesc });
                }
            }
            synchResult.AddDatas(new { has_next = allocateQueryRes.has_next, BillData = billTable });
            return synchResult;
        }
        /// <summary>
        /// Only downloading is supported; any upload request throws NotSupportedException.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            throw new NotSupportedException();
        }

    }
}
