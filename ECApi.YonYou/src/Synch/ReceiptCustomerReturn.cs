/*
 * Downloads dispatch lists for a branch and turns each into a customer-return receipt (ErpReceipt
 * type 3). A GYAPIBillDownloadLog row keyed by module id and cdlcode guards against handling the
 * same list twice. Download hands each list to CreadeDownloadBill and collects one
 * yBillId/billType/billId row for each receipt made or bill that failed. CreadeDownloadBill checks
 * the log and any receipt whose ManualNo equals the dispatch id before calling CreateReceipt.
 * CreateReceipt resolves the customer, warehouse, sales item and default SKU for each line, then
 * inserts the receipt with its goods and details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.YonYou.Utilities;
using ECApi.YonYou.Entities.Response;
using ECApi.YonYou.Entities.Request;
using System.Data;

namespace ECApi.YonYou.Synch
{
    public class ReceiptCustomerReturn:ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            try
            {
                // This table is the payload Download returns; it has the same three columns as the
                // per-bill table built in CreadeDownloadBill.
                DataTable dtBillData = new DataTable();
                dtBillData.Columns.Add("yBillId", typeof(string));
                dtBillData.Columns.Add("billType", typeof(string));
                dtBillData.Columns.Add("billId", typeof(string)); 
                SynchResult result = new SynchResult();
                // IsSuccess stays true even when some bills fail; those failures appear as table
                // rows instead.
                result.IsSuccess = true;
                GetDispatchlistRequest getDispatchlistRequest = new GetDispatchlistRequest();
                getDispatchlistRequest.BranchId = synchDownload.BranchId;
                // A BillId entry narrows the request to that cdlcode; without it the request
                // carries only the branch.
                if (synchDownload.ContainsKey("BillId")) getDispatchlistRequest.cdlcode = synchDownload.GetWhereItem_String("BillId", "");
                List<GetDispatchlistResponse> responseList = RequestUtility.JsonGetData<GetDispatchlistResponse>(getDispatchlistRequest);
                if (responseList != null && responseList.Count > 0)
                {
                    foreach (GetDispatchlistResponse itRes in responseList)
                    {
                        DBillData billData = new DBillData();
                        billData.BranchId = synchDownload.BranchId;
                        billData.objData = itRes;
                        SynchResult ret = CreadeDownloadBill(billData);
                        if (ret.IsSuccess)
                        {
                            DataTable dtRetBill = ret.GetData<DataTable>("BillData");
                            if (dtRetBill != null && dtRetBill.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dtRetBill.Rows)
                                {
                                    // Rows are copied by column name; a bill already marked done
                                    // returns no BillData and adds nothing here.
                                    dtBillData.Rows.Add(dr["yBillId"], dr["billType"], dr["billId"]); 
                                }
                            }
                        }
                        else
                        {
                            // A failed bill is recorded with billType "ErrorBill", and its error
                            // text goes in the billId column.
                            dtBillData.Rows.Add(itRes.cdlcode, "ErrorBill", ret.errorDesc);
                        } 
                    }
                    // BillData is attached only when the response list was non-empty.
                    result.AddDatas(new { IsMultiple = false, BillData = dtBillData});
                }
                return result;
            }
            catch (Exception ex)
            {
                Log.Instance.WriteLog("单据信息", ex);
                // Exceptions are logged and rethrown, so callers see them rather than a failed
                // result; per-bill exceptions do not reach here because CreadeDownloadBill catches
                // its own.
                throw ex;
            }
        }

        private SynchResult CreadeDownloadBill(DBillData billData)
        {
            DataTable dtBillData = new DataTable();
            dtBillData.Columns.Add("yBillId", typeof(string));
            dtBillData.Columns.Add("billType", typeof(string));
            dtBillData.Columns.Add("billId", typeof(string)); 
            SynchResult result = new SynchResult();
            GetDispatchlistResponse dispatchlistItem = null;
            try
            {
                // The as-cast gives null for any other object type, which is then handled as
                // unparseable.
                if (billData.objData != null) dispatchlistItem = billData.objData as GetDispatchlistResponse;
                if (dispatchlistItem == null || dispatchlistItem.cdlcode == null)
                {
                    // Unparseable data is logged under a timestamp-based ModuleCode, but only when
                    // billData came with no ModuleCode.
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        GYAPIBillDownloadLog logEntity = new GYAPIBillDownloadLog();
                        logEntity.ModuleId = "ReceiptCustomerReturn";
                        logEntity.ModuleCode = System.DateTime.Now.ToString("yyyyMMddHHmmsss");
                        logEntity.ModuleBody = Newtonsoft.Json.JsonConvert.SerializeObject(billData.objData);
                        logEntity.DownloadTime = DateTime.Now;
                        logEntity.PlatformType = EcPlatformType.用友.ToString();
                        EntityHelper.InsertByEntity(logEntity);
                    }
                    result.IsSuccess = false;
                    result.errorDesc = ("数据解析失败");
                    return result;
                }
                else
                {
                    // This log row, keyed by module id and cdlcode, is the duplicate guard for
                    // each dispatch list.
                    GYAPIBillDownloadLog billLogEntity = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>(@"WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "ReceiptCustomerReturn", ModuleCode = dispatchlistItem.cdlcode });
                    //如果日志不存在，直接插入
                    if (billLogEntity == null)
                    {
                        billLogEntity = new GYAPIBillDownloadLog();
                        billLogEntity.ModuleId = "ReceiptCustomerReturn";
                        billLogEntity.ModuleCode = dispatchlistItem.cdlcode;
                        billLogEntity.ModuleBody = Newtonsoft.Json.JsonConvert.SerializeObject(billData.objData);
                        billLogEntity.DownloadTime = DateTime.Now;
                        billLogEntity.PlatformType = EcPlatformType.用友.ToString();
                        EntityHelper.InsertByEntity(billLogEntity);
                    }
                    // A log already marked successful means the bill was handled; success is
                    // returned with the code but no BillData.
                    if (billLogEntity.IsSuccee)
                    {
                        result.code = dispatchlistItem.cdlcode;
                        result.IsSuccess = true;
                        result.errorDesc = ("单据已操作");
                        return result;
                    }
                    // A receipt whose ManualNo equals the dispatch id means one already exists;
                    // the log is marked successful and that ReceiptId is returned instead of
                    // creating another.
                    ErpReceipt receiptEntity = EntityHelper.GetEntityByWhere_NoLock<ErpReceipt>(@"WHERE ManualNo = @ManualNo", new { ManualNo = dispatchlistItem.id });
                    if (receiptEntity != null)
                    {
                        EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpReceipt3", BillSummary = "收渠道退货单", BillId = receiptEntity.ReceiptId, ExceptionMsg = "" }, @"WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "ReceiptCustomerReturn", ModuleCode = dispatchlistItem.cdlcode });
                        result.IsSuccess = true;
                        result.errorDesc = ("单据已生成，请检查数据");
                        dtBillData.Rows.Add(dispatchlistItem.id, "ErpReceipt3", receiptEntity.ReceiptId);
                        result.AddDatas(new { BillData = dtBillData });
                        return result;
                    }
                    // After the receipt is created, the log stores its id but leaves IsSuccee
                    // false, so the next run for this cdlcode takes the ManualNo branch above and
                    // completes the log.
                    string receiptId = CreateReceipt(dispatchlistItem, billData.BranchId);
                    dtBillData.Rows.Add(dispatchlistItem.cdlcode, "ErpReceipt3", receiptId);
                    // The table holds just one row here, so the joined value is the new receipt id
                    // alone.
                    string billId = dtBillData.Comrade_Join("billId", ",");
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, BillType = "ErpReceipt3", BillSummary = "收渠道退货单", BillId = billId, ExceptionMsg = "单据已生成，未审结" }, @"WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "ReceiptCustomerReturn", ModuleCode = dispatchlistItem.cdlcode });
                    result.IsSuccess = true;
                    result.errorDesc = ("操作成功");
                    result.AddDatas(new { BillData = dtBillData });
                    return result;
                }
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.errorDesc = ex.Message;
                // The log gets the error only when the dispatch item was parsed; the result
                // carries the message either way.
                if (dispatchlistItem != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, ExceptionMsg = ex.Message }, @"WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "ReceiptCustomerReturn", ModuleCode = dispatchlistItem.cdlcode });
                }
                return result;
            }
        }

        private string CreateReceipt(GetDispatchlistResponse dispatchlistItem, long branchId)
        {
            // The dispatch customer code is matched to a settlement account, and the customer is
            // found through that account's id; no matching customer throws, and CreadeDownloadBill
            // turns that into a failed result.
            ErpFnSettlementAccount account = EntityHelper.GetEntityByField<ErpFnSettlementAccount>("AccountCode", dispatchlistItem.ccuscode);
            ErpCustomer cusEntity = EntityHelper.GetEntityByField<ErpCustomer>("AccountId", account.AccountId);
            if (cusEntity == null) throw new Exception("找不到对应的发货店铺:" + dispatchlistItem.ccuscode);
            // The receipt number comes from GetNo for ErpReceipt in this branch and also serves as
            // the base of each line's ReceiptGoodsId.
            string receiptId = SingletonUtils.GetInstance().GetNo("ErpReceipt", branchId);
            ErpReceipt receiptEntity = new ErpReceipt();
            receiptEntity.ReceiptId = receiptId;
            receiptEntity.ManualNo = dispatchlistItem.id;
            receiptEntity.ReceiptDate = DataConverter.ToDateNoNull(dispatchlistItem.ddate);
            receiptEntity.CustomerId = cusEntity.CustomerId;
            receiptEntity.Type = 3;
            receiptEntity.BillSource = "电商";
            receiptEntity.CodingCode = "StartNode1";
            receiptEntity.CodingCodeText = "未提交";
            receiptEntity.BranchId = branchId;
            // The workflow is looked up by this bill type's workflow name within the branch.
            receiptEntity.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("收渠道退货单", branchId).WorkflowId;
            receiptEntity.CreateTime = System.DateTime.Now;
            receiptEntity.CreateUserId = 0;
            receiptEntity.CreateUserName = "用友下载";
            receiptEntity.UpdateTime = System.DateTime.Now;
            receiptEntity.UpdateUserId = 0;
            receiptEntity.UpdateUserName = "用友下载";
            string instructionId = dispatchlistItem.cdlcode;
            List<ErpReceiptGoods> goodsList = new List<ErpReceiptGoods>();
            GYAPIWarehouse apiWarehouse = null;
            ErpBaseSalesItem salesItem = null;
            int receiptGoodsRowIndex = 1;
            // Each dispatch line becomes one receipt goods row with one detail row carrying the
            // same quantity.
            foreach (GetDispatchlistDetail goodItem in dispatchlistItem.dtllist)
            {
                DataTable dtGoodsSku = SynchUtility.GetGoodsSku(goodItem.cinvcode);
                // GetGoodsSku rows are filtered to an exact GoodsNo match, with single quotes
                // doubled for the Select filter; the first match is used as the default SKU.
                DataRow[] usableRows = dtGoodsSku.Select($"GoodsNo = '{ (goodItem.cinvcode ?? "").Replace("'", "''") }'");
                if (usableRows.Count() == 0) throw new Exception("找不到默认SKU" + goodItem.cinvcode);
                DataRow goodsSkuRow = usableRows[0];
                ErpReceiptGoods goodsItemEntity = goodsSkuRow.Comrade_ToObject<ErpReceiptGoods>();
                // Warehouse and sales item are resolved from the first line only and reused for
                // the whole receipt; later lines' cwhcode and citemcode are not checked.
                if (apiWarehouse == null)
                {
                    apiWarehouse = EntityHelper.GetEntityByField<GYAPIWarehouse>("GYCode", goodItem.cwhcode);
                    if (apiWarehouse == null) throw new Exception("找不到对应的发货仓库:" + goodItem.cwhcode);
                    receiptEntity.WarehouseId = apiWarehouse.WarehouseId;
                }
                if (salesItem == null)
                {
                    salesItem = EntityHelper.GetEntityByField<ErpBaseSalesItem>("SalesItemCode", goodItem.citemcode);
                    if (salesItem == null) throw new Exception("找不到对应的销售项目:" + goodItem.citemcode);
                    receiptEntity.SalesItemId = salesItem.SalesItemId;
                }
                goodsItemEntity.UnitPrice = DataConverter.ToDecimal(goodsSkuRow["UnitPrice"]);
                goodsItemEntity.Price = DataConverter.ToDecimal(goodItem.iquotedprice);
                // Discount is the quoted price over the catalogue unit price, e.g. 80 / 100 gives
                // 0.8; a zero unit price leaves it as read from the SKU.
                if (goodsItemEntity.UnitPrice != 0M)
                    goodsItemEntity.Discount = DataConverter.ToDecimal(goodsItemEntity.Price / goodsItemEntity.UnitPrice);
                goodsItemEntity.Quantity = DataConverter.ToDecimal(goodItem.iquantity);
                goodsItemEntity.InstructionId = instructionId;
                goodsItemEntity.ReceiptId = receiptId;
                // Line ids come from the receipt id and a counter that starts at 1, so the first
                // line uses index 1 and the second uses 2.
                goodsItemEntity.ReceiptGoodsId = ECApiUtils.GetBillGoodsId(receiptId, receiptGoodsRowIndex);
                //设置明细
                goodsItemEntity.GoodsDetails = new List<ErpReceiptGoodsDetail>();
                ErpReceiptGoodsDetail item = goodsSkuRow.Comrade_ToObject<ErpReceiptGoodsDetail>();
                item.Quantity = DataConverter.ToDecimal(goodItem.iquantity);
                item.ReceiptGoodsId = goodsItemEntity.ReceiptGoodsId;
                goodsItemEntity.GoodsDetails.Add(item);
                receiptGoodsRowIndex++;
                goodsList.Add(goodsItemEntity);
            }
            receiptEntity.Goodss = goodsList;
            // The receipt is inserted with its Goodss list attached, and its id is returned for
            // the log and BillData.
            EntityHelper.InsertByEntity(receiptEntity, true);
            return receiptId;
        }

        /// <summary>
        /// Receipts are only downloaded; Upload always throws.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            throw new NotSupportedException();
        }
    }
}
