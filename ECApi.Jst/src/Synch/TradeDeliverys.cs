/*
 * Turns outbound orders fetched from the remote order system into local bills. An order whose
 * so_id names an existing network send bill gets detail rows on that bill, one whose so_id names
 * an ECTrade gets a new network send bill, and any other order becomes an ErpDelivery with an
 * ErpFreight record. Download and QimenDownload page through the two remote query routes, keep
 * only orders of the branch's mapped shops, and pass each one as an
 * OrdersOutSimpleQueryResponseItem to CreadeDownloadBill. That method keys a GYAPIBillDownloadLog
 * row on ModuleId "TradeDeliverys" and the order's o_id, and the row's IsSuccee flag decides
 * whether a later download skips the order or works on it again.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.Entity;
using ECApi.Base.SqlEntity;
using ECApi.Jst.Entities.Request.Order;
using ECApi.Jst.Entities.Response.Order;
using ECApi.Jst.Utilities;
using Newtonsoft.Json;
using QimenCloud.Api;
using QimenCloud.Api.scenea1q40taq0j.Request;
using QimenCloud.Api.scenea1q40taq0j.Response;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ECApi.Jst.Synch
{
    /// <summary>
    /// 出库单下载
    /// </summary>
    public class TradeDeliverys : ISynch, ICreadeDownloadBill, IQiMenSynch
    {
        /// <summary>
        /// 生成下载单据
        /// </summary>
        /// <param name="billData"></param>
        /// <returns></returns>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            // Result rows use the same three column names as the tables built in Download and
            // QimenDownload, which copy them over by column name, so the names must stay in step.
            // A row is added only on paths that create or find a bill to report; the already-done
            // paths return success with no rows.
            DataTable billDataTable = new DataTable();
            billDataTable.Columns.Add("yBillId", typeof(string));
            billDataTable.Columns.Add("billType", typeof(string));
            billDataTable.Columns.Add("billId", typeof(string));
            SynchResult synchResult = new SynchResult();
            // Declared outside the try so the catch can still record the exception on the order's
            // log row; it stays null when parsing fails, and then no log row is updated.
            OrdersOutSimpleQueryResponseItem orderOutSimpleQueryItem = null;
            try
            {
                // An objData of another type gives null through the as cast, and objJson is not
                // consulted in that case, so the order is rejected below as unparsable. A caller
                // with only JSON goes through the deserialize branch.
                if (billData.objData != null) orderOutSimpleQueryItem = billData.objData as OrdersOutSimpleQueryResponseItem;
                else orderOutSimpleQueryItem = JsonConvert.DeserializeObject<OrdersOutSimpleQueryResponseItem>(billData.objJson);
                // Fills objJson from the parsed item so the body stored in the log rows below is
                // not blank when the caller sent only objData.
                if (string.IsNullOrWhiteSpace(billData.objJson)) billData.objJson = JsonConvert.SerializeObject(orderOutSimpleQueryItem);
                // An item with o_id 0 cannot key a log row, so it is treated as a parse failure.
                // When the caller gave no ModuleCode, the raw body is still logged under a
                // timestamp-based ModuleCode so the rejected input can be found later.
                if (orderOutSimpleQueryItem == null || orderOutSimpleQueryItem.o_id == 0)
                {
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        var downloadLogItem = new GYAPIBillDownloadLog();
                        downloadLogItem.ModuleId = "TradeDeliverys";
                        downloadLogItem.ModuleCode = DateTime.Now.ToString("yyyyMMddHHmmsss");
                        downloadLogItem.ModuleBody = billData.objJson;
                        downloadLogItem.DownloadTime = DateTime.Now;
                        downloadLogItem.PlatformType = EcPlatformType.聚水潭.ToString();
                        EntityHelper.InsertByEntity(downloadLogItem);
                    }
                    synchResult.IsSuccess = false;
                    synchResult.errorDesc = "数据解析失败";
                    return synchResult;
                }
                if (orderOutSimpleQueryItem == null || orderOutSimpleQueryItem.o_id == 0)
                {
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        var downloadLogItem = new GYAPIBillDownloadLog();
                        downloadLogItem.ModuleId = "TradeDeliverys";
                        downloadLogItem.ModuleCode = DateTime.Now.ToString("yyyyMMddHHmmsss");
                        downloadLogItem.ModuleBody = billData.objJson;
                        downloadLogItem.DownloadTime = DateTime.Now;
                        downloadLogItem.PlatformType = EcPlatformType.聚水潭.ToString();
                        EntityHelper.InsertByEntity(downloadLogItem);
                    }
                    synchResult.IsSuccess = false;
                    synchResult.errorDesc = "数据解析失败";
                    return synchResult;
                }
                // Any receiver field longer than 100 characters is replaced by an empty string
                // before it is copied into bills, freight rows and UpdateAddress; a value of
                // exactly 100 characters is kept.
                if (!string.IsNullOrWhiteSpace(orderOutSimpleQueryItem.receiver_address))
                {
                    if (orderOutSimpleQueryItem.receiver_address.Length > 100) orderOutSimpleQueryItem.receiver_address = "";
                }
                if (!string.IsNullOrWhiteSpace(orderOutSimpleQueryItem.receiver_name))
                {
                    if (orderOutSimpleQueryItem.receiver_name.Length > 100) orderOutSimpleQueryItem.receiver_name = "";
                }
                if (!string.IsNullOrWhiteSpace(orderOutSimpleQueryItem.receiver_mobile))
                {
                    if (orderOutSimpleQueryItem.receiver_mobile.Length > 100) orderOutSimpleQueryItem.receiver_mobile = "";
                }
                if (!string.IsNullOrWhiteSpace(orderOutSimpleQueryItem.receiver_phone))
                {
                    if (orderOutSimpleQueryItem.receiver_phone.Length > 100) orderOutSimpleQueryItem.receiver_phone = "";
                }
                // The log row for this o_id is the record of whether the order has been handled.
                // It is created the first time the order is seen, and every branch below updates
                // it through the same ModuleId and ModuleCode pair.
                var billDownloadLogItem = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderOutSimpleQueryItem.o_id.ToString() });
                if (billDownloadLogItem == null)
                {
                    billDownloadLogItem = new GYAPIBillDownloadLog();
                    billDownloadLogItem.ModuleId = "TradeDeliverys";
                    billDownloadLogItem.ModuleCode = orderOutSimpleQueryItem.o_id.ToString();
                    billDownloadLogItem.ModuleBody = billData.objJson;
                    billDownloadLogItem.DownloadTime = DateTime.Now;
                    billDownloadLogItem.PlatformType = EcPlatformType.聚水潭.ToString();
                    EntityHelper.InsertByEntity(billDownloadLogItem);
                }
                // Once a log row is marked IsSuccee, later downloads of the same o_id stop here
                // and report success without rows, so no bill is created twice. Branches that
                // leave IsSuccee false with "单据未发货" are evaluated again on the next download.
                if (billDownloadLogItem.IsSuccee)
                {
                    synchResult.IsSuccess = true;
                    synchResult.errorDesc = "单据已操作";
                    return synchResult;
                }
                // Branch 1: so_id is the id of an existing network send bill. Its Status decides
                // whether the order is already done; otherwise the order's lines are appended to
                // that bill as Df detail rows whose SendGoodsBillId is the o_id.
                var saleSendBillItem = EntityHelper.GetEntityByWhere_NoLock<ErpNetSaleSendBill>("WHERE SaleSendBillId = @SaleSendBillId", new { SaleSendBillId = orderOutSimpleQueryItem.so_id });
                if (saleSendBillItem != null)
                {
                    // A bill already in WAIT_BUYER_CONFIRM_GOODS or TRADE_FINISHED counts as
                    // shipped; the log is marked done and no detail rows are added.
                    if (saleSendBillItem.Status == "WAIT_BUYER_CONFIRM_GOODS" || saleSendBillItem.Status == "TRADE_FINISHED")
                    {
                        EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpNetSaleSendBill", BillSummary = "网售发货单", BillId = saleSendBillItem.SaleSendBillId },
                               "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderOutSimpleQueryItem.o_id.ToString() });
                        synchResult.IsSuccess = true;
                        synchResult.errorDesc = "单据已生成,请检查数据";
                        return synchResult;
                    }

                    // A Yf detail already tagged with this so_id and o_id means the order was
                    // applied to the bill on an earlier run, so the log is only marked done
                    // instead of lines being added again.
                    var sendBillYfItem = EntityHelper.GetEntityByWhere_NoLock<ErpNetSaleSendBillYfDetail>("WHERE SaleSendBillId = @SaleSendBillId AND SendGoodsBillId = @SendGoodsBillId",
                        new { SaleSendBillId = orderOutSimpleQueryItem.so_id, SendGoodsBillId = orderOutSimpleQueryItem.o_id });
                    if (sendBillYfItem != null)
                    {
                        EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpNetSaleSendBill", BillSummary = "网售发货单", BillId = saleSendBillItem.SaleSendBillId },
                              "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderOutSimpleQueryItem.o_id.ToString() });
                        synchResult.IsSuccess = true;
                        synchResult.errorDesc = "单据已生成,请检查数据";
                        return synchResult;
                    }
                    var sendBillDfItem = EntityHelper.GetEntityByWhere_NoLock<ErpNetSaleSendBillDfDetail>("WHERE SaleSendBillId = @SaleSendBillId AND SendGoodsBillId = @SendGoodsBillId",
                        new { SaleSendBillId = orderOutSimpleQueryItem.so_id, SendGoodsBillId = orderOutSimpleQueryItem.o_id });
                    // An existing Df detail with this so_id and o_id is handled like the Yf case,
                    // but the bill id is also reported back as a result row.
                    if (sendBillDfItem != null)
                    {
                        EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpNetSaleSendBill", BillSummary = "网售发货单", BillId = saleSendBillItem.SaleSendBillId },
                              "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderOutSimpleQueryItem.o_id.ToString() });
                        billDataTable.Rows.Add(orderOutSimpleQueryItem.o_id.ToString(), "ErpNetSaleSendBill", sendBillDfItem.SaleSendBillId);
                        synchResult.AddDatas(new { BillData = billDataTable });
                        synchResult.IsSuccess = true;
                        synchResult.errorDesc = "单据已生成,请检查数据";
                        return synchResult;
                    }
                    // New Df lines are written, but the log stays IsSuccee false with "单据未发货", so
                    // the next download of this o_id reaches the Df check above, marks it done and
                    // reports the bill again.
                    var saleSendBillId = CreateNetSaleSendBill_Df(orderOutSimpleQueryItem, saleSendBillItem);
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, BillType = "ErpNetSaleSendBill", BillSummary = "网售发货单", BillId = saleSendBillId, ExceptionMsg = "单据未发货" },
                          "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderOutSimpleQueryItem.o_id.ToString() });
                    billDataTable.Rows.Add(orderOutSimpleQueryItem.o_id.ToString(), "ErpNetSaleSendBill", saleSendBillId);
                    synchResult.AddDatas(new { BillData = billDataTable });
                    synchResult.IsSuccess = true;
                    return synchResult;
                }
                // Branch 2: so_id matches an ECTrade. The send bill generated for this order is
                // found again through ManualNo, which CreateNetSaleSendBill sets to the o_id.
                var tradeItem = EntityHelper.GetEntityByWhere_NoLock<ECTrade>("WHERE TradeId = @TradeId", new { TradeId = orderOutSimpleQueryItem.so_id });
                if (tradeItem != null)
                {
                    var sendBillYfItem = EntityHelper.GetEntityByWhere_NoLock<ErpNetSaleSendBill>("WHERE ManualNo = @ManualNo", new { ManualNo = orderOutSimpleQueryItem.o_id.ToString() });
                    // An existing bill that is not yet in a shipped status keeps the log at
                    // IsSuccee false and is reported again, so the order is revisited on every
                    // download until the bill's status moves on.
                    if (sendBillYfItem != null)
                    {
                        if (sendBillYfItem.Status == "WAIT_BUYER_CONFIRM_GOODS" || sendBillYfItem.Status == "TRADE_FINISHED")
                        {
                            EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpNetSaleSendBill", BillSummary = "网售发货单", BillId = sendBillYfItem.SaleSendBillId },
                                 "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderOutSimpleQueryItem.o_id.ToString() });
                            synchResult.IsSuccess = true;
                            synchResult.errorDesc = "单据已生成,请检查数据";
                            return synchResult;
                        }
                        EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, BillType = "ErpNetSaleSendBill", BillSummary = "网售发货单", BillId = sendBillYfItem.SaleSendBillId, ExceptionMsg = "单据未发货" },
                            "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderOutSimpleQueryItem.o_id.ToString() });
                        billDataTable.Rows.Add(orderOutSimpleQueryItem.o_id.ToString(), "ErpNetSaleSendBill", sendBillYfItem.SaleSendBillId);
                        synchResult.AddDatas(new { BillData = billDataTable });
                        synchResult.IsSuccess = true;
                        synchResult.errorDesc = "单据已生成,请检查数据";
                        return synchResult;
                    }
                    // A newly created bill starts in WAIT_SELLER_SEND_GOODS, so the log stays not
                    // done and a later download takes the existing-bill path above.
                    var saleSendBillId = CreateNetSaleSendBill(orderOutSimpleQueryItem, tradeItem);
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, BillType = "ErpNetSaleSendBill", BillSummary = "网售发货单", BillId = saleSendBillId, ExceptionMsg = "单据未发货" },
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderOutSimpleQueryItem.o_id.ToString() });
                    billDataTable.Rows.Add(orderOutSimpleQueryItem.o_id.ToString(), "ErpNetSaleSendBill", saleSendBillId);
                    synchResult.AddDatas(new { BillData = billDataTable });
                    synchResult.IsSuccess = true;
                    synchResult.errorDesc = "单据已生成,请检查数据";
                    return synchResult;
                }
                // Branch 3: neither a send bill nor a trade matches so_id, so the order becomes a
                // warehouse delivery. A delivery with this o_id as ManualNo while the log is not
                // done means an earlier run got as far as inserting it. The log is marked done and
                // CreateFreight is tried again, which does nothing when l_id is blank or a freight
                // row with that express number already exists.
                var deliveryItem = EntityHelper.GetEntityByWhere_NoLock<ErpDelivery>("WHERE ManualNo = @ManualNo", new { ManualNo = orderOutSimpleQueryItem.o_id.ToString() });
                if (deliveryItem != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpDelivery", BillSummary = "仓库出货单", BillId = deliveryItem.DeliveryID, ExceptionMsg = "" },
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderOutSimpleQueryItem.o_id.ToString() });
                    billDataTable.Rows.Add(orderOutSimpleQueryItem.o_id.ToString(), "ErpDelivery", deliveryItem.DeliveryID);
                    synchResult.IsSuccess = true;
                    synchResult.errorDesc = "单据已生成，请检查数据";
                    synchResult.AddDatas(new { BillData = billDataTable });
                    // CreateFreight runs after the result is filled but before returning; if it
                    // throws, the catch below turns the result into a failure and sets the log
                    // back to IsSuccee false.
                    CreateFreight(orderOutSimpleQueryItem, deliveryItem);
                    return synchResult;
                }
                // CreateDelivery inserts the delivery and its freight row; only after both return
                // is the log marked done, so an exception inside leaves the log open for another
                // attempt.
                var deliveryId = CreateDelivery(orderOutSimpleQueryItem, billData.BranchId);
                billDataTable.Rows.Add(orderOutSimpleQueryItem.o_id.ToString(), "ErpDelivery", deliveryId);
                // Joins the billId column of the result table with commas; here the table holds
                // only the row just added, so billIds is the single delivery id.
                string billIds = ExtensionHelper.Comrade_Join(billDataTable, "billId", ",");
                EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpDelivery", BillSummary = "仓库出货单", BillId = billIds },
                    "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderOutSimpleQueryItem.o_id.ToString() });
                synchResult.IsSuccess = true;
                synchResult.errorDesc = "操作成功";
                synchResult.AddDatas(new { BillData = billDataTable });
                return synchResult;
            }
            catch (Exception ex)
            {
                // Any exception from lookups, bill creation or freight insertion ends here. The
                // result carries the exception message and, when the order parsed, the log row
                // records it with IsSuccee false so the order is tried again on the next download.
                synchResult.IsSuccess = false;
                synchResult.errorDesc = ex.Message;
                if (orderOutSimpleQueryItem != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, ExceptionMsg = ex.Message },
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderOutSimpleQueryItem.o_id.ToString() });
                }
                return synchResult;
            }
        }

        public SynchResult Download(SynchDownload synchDownload)
        {
            // Fetches one page of confirmed outbound orders through RequestUtility, turns each
            // order of a mapped shop into bills through CreadeDownloadBill, and returns has_next
            // with a table of created-bill rows and "ErrorBill" rows.
            DataTable downDataTable = new DataTable();
            downDataTable.Columns.Add("yBillId", typeof(string));
            downDataTable.Columns.Add("billType", typeof(string));
            downDataTable.Columns.Add("billId", typeof(string));
            OrdersOutSimpleQueryRequest ordersOutSimpleQuery = new OrdersOutSimpleQueryRequest();
            ordersOutSimpleQuery.BranchId = synchDownload.BranchId;
            ordersOutSimpleQuery.page_index = synchDownload.PageIndex;
            ordersOutSimpleQuery.page_size = synchDownload.PageSize;
            // Filters are optional where-items: a modification time range, a comma-separated list
            // of so_ids in BillId and a shop in CustomerCode. For example BillId "A1,A2" becomes
            // so_ids ["A1","A2"]; a trailing comma would add an empty entry.
            if (synchDownload.ContainsKey("BeginModifiedTime")) ordersOutSimpleQuery.modified_begin = synchDownload.GetWhereItem_Date("BeginModifiedTime");
            if (synchDownload.ContainsKey("EndModifiedTime")) ordersOutSimpleQuery.modified_end = synchDownload.GetWhereItem_Date("EndModifiedTime");
            if (synchDownload.ContainsKey("BillId")) ordersOutSimpleQuery.so_ids = synchDownload.GetWhereItem_String("BillId", "").Split(',').ToList();
            if (synchDownload.ContainsKey("CustomerCode")) ordersOutSimpleQuery.shop_id = synchDownload.GetWhereItem_String("CustomerCode", "");
            ordersOutSimpleQuery.status = "Confirmed";
            SynchResult synchDown = new SynchResult();
            OrdersOutSimpleQueryResponse response = RequestUtility.PostGetJson<OrdersOutSimpleQueryResponse>(ordersOutSimpleQuery);
            // A non-zero code is a remote error; its code and msg are returned and no order is
            // processed.
            if (response.code != 0)
            {
                synchDown.IsSuccess = false;
                synchDown.errorCode = response.code.ToString();
                synchDown.errorDesc = response.msg;
                return synchDown;
            }
            synchDown.IsSuccess = true;
            // An empty page returns success without has_next or downDataTable, so callers must
            // handle their absence.
            if (response.datas == null || response.datas.Count == 0) return synchDown;
            // Shop ids mapped for this branch; shop_id is compared by exact string equality, and
            // orders from any other shop are skipped without a result row.
            List<string> gyCustomerIds = DataUtility.GetGyCustomer(synchDownload.BranchId);
            foreach (var item in response.datas)
            {
                //只下载相关人员的,聚水潭没区分
                if (gyCustomerIds.FindIndex(p => p == item.shop_id) < 0) continue;
                DBillData billData = new DBillData();
                billData.BranchId = synchDownload.BranchId;
                // Both objData and objJson are set, so CreadeDownloadBill uses the object directly
                // and logs the serialized copy.
                billData.objData = item;
                billData.objJson = JsonConvert.SerializeObject(item);
                // Each order is processed on its own; a failure in one becomes a row and does not
                // stop the rest of the page.
                var billResult = CreadeDownloadBill(billData);
                if (billResult.IsSuccess)
                {
                    // An already-done order returns success without a BillData table or with an
                    // empty one, and then adds nothing here.
                    var billDataTable = billResult.GetData<DataTable>("BillData");
                    if (billDataTable != null && billDataTable.Rows.Count > 0)
                    {
                        foreach (DataRow row in billDataTable.Rows)
                        {
                            downDataTable.Rows.Add(row["yBillId"], row["billType"], row["billId"]);
                        }
                    }
                }
                else
                {
                    // A failed order becomes a row with its o_id, the marker "ErrorBill" and the
                    // error text in the billId column.
                    downDataTable.Rows.Add(item.o_id, "ErrorBill", billResult.errorDesc);
                }
            }
            // has_next comes from the remote response so the caller can ask for the next
            // PageIndex.
            synchDown.AddDatas(new { has_next = response.has_next, downDataTable = downDataTable });
            return synchDown;
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            // Uploading outbound orders is not supported; any call throws NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 生成网售发货单
        /// </summary>
        /// <param name="orderItem">聚水潭订单</param>
        /// <param name="saleSendBillItem">网售工单</param>
        /// <param name="billIndex">订单货品明细操作次数</param>
        /// <returns></returns>
        private string CreateNetSaleSendBill_Df(OrdersOutSimpleQueryResponseItem orderItem, ErpNetSaleSendBill saleSendBillItem, int billIndex = 0)
        {
            // Appends the order's lines to an existing network send bill as
            // ErpNetSaleSendBillDfDetail rows, taking goods columns from that bill's own detail
            // rows. The warehouse is looked up by GyCode wms_co_id plus "_1", and a missing
            // mapping aborts the whole order with an exception.
            var warehouseItem = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", orderItem.wms_co_id.ToString() + "_1");
            if (warehouseItem == null) throw new Exception("找不到对应的发货仓库单位:" + orderItem.wms_co_id);
            var orderSkuItems = orderItem.items;
            // All SKU ids are joined into one string so goods info for every line comes back in
            // one DataTable, which each line then filters by GYSku_code.
            string skusString = orderSkuItems.Comrade_Join("sku_id", ",", true);
            DataTable dtGoodsItem = ECApiUtils.GetGoodsInfoBySkus(skusString);
            // The bill's detail rows form the pool of quantities that this order's lines are
            // allocated against.
            var saleSendBillDetailItems = EntityHelper.GetListByWhere_NoLock<ErpNetSaleSendBillDetail>("WHERE SaleSendBillId = @SaleSendBillId", new { SaleSendBillId = saleSendBillItem.SaleSendBillId });
            List<ErpNetSaleSendBillDfDetail> saleSendBillDfDetails = new List<ErpNetSaleSendBillDfDetail>();
            foreach (var skusItem in orderSkuItems)
            {
                // Single quotes are doubled so the SKU text is a valid literal in the
                // DataTable.Select expression; a null sku_id searches for an empty code. A SKU
                // with no goods row aborts the order before any Df row from this call is inserted.
                var drArray = dtGoodsItem.Select("GYSku_code = '" + (skusItem.sku_id ?? "").Replace("'", "''") + "'");
                if (drArray == null || drArray.Length == 0) throw new Exception("找不到SKU" + skusItem.sku_id + "对应商品信息");
                var dr = drArray[0];
                long GoodsId = dr["GoodsId"].ToLong();
                long ColorId = dr["ColorId"].ToLong();
                long SizeId = dr["SizeId"].ToLong();
                long SpecId = dr["SpecId"].ToLong();
                decimal qty = skusItem.qty.ToDecimal();
                // Only bill lines with the same goods, color, size and spec and a positive
                // remaining quantity take part in the allocation.
                var saleSendBillDetails = saleSendBillDetailItems.FindAll(p => p.GoodsId == GoodsId && p.ColorId == ColorId && p.SizeId == SizeId && p.SpecId == SpecId && p.Quantity > 0);
                // With billIndex above 0 this branch is always taken, so a SKU without an exact
                // match then adds no row; with the default 0 the fallback below covers such SKUs.
                if (billIndex > 0 || (saleSendBillDetails != null && saleSendBillDetails.Count > 0))
                {
                    foreach (var saleSendBillDetailTemp in saleSendBillDetails)
                    {
                        // Each Df row starts as a JSON copy of the bill line, so it carries every
                        // property the two types share, then gets its own quantity and the order's
                        // logistics data.
                        var detailJson = JsonConvert.SerializeObject(saleSendBillDetailTemp);
                        ErpNetSaleSendBillDfDetail saleSendBillDetail = JsonConvert.DeserializeObject<ErpNetSaleSendBillDfDetail>(detailJson);
                        saleSendBillDetail.SaleSendBillId = saleSendBillItem.SaleSendBillId;
                        // Allocation walks the matching lines in list order. Example: qty 5
                        // against lines of 3 and 4: the first line is not above 5, so its copy
                        // keeps 3, the line drops to 0 and qty to 2; the second is above 2, so its
                        // copy gets 2 and the line keeps 2. The reductions are made on the loaded
                        // line objects, so a later SKU of the same variant in this order only sees
                        // what is left.
                        if (qty < saleSendBillDetailTemp.Quantity)
                        {
                            saleSendBillDetailTemp.Quantity -= qty;
                            saleSendBillDetail.Quantity = qty;
                            qty = 0;
                        }
                        else
                        {
                            qty -= saleSendBillDetailTemp.Quantity;
                            saleSendBillDetailTemp.Quantity = 0;
                        }
                        saleSendBillDetail.LogisticsID = orderItem.lc_id;
                        saleSendBillDetail.ExpressNo = orderItem.l_id;
                        saleSendBillDetail.Weight = DataConverter.ToDecimal(orderItem.f_weight);
                        saleSendBillDetail.PostFee = DataConverter.ToDecimal(orderItem.freight);
                        saleSendBillDfDetails.Add(saleSendBillDetail);
                    }
                }
                else  if (billIndex == 0)
                {
                    // Fallback for a SKU whose variant is not on the bill: the first bill line of
                    // the same goods supplies the other columns, with variant ids and quantity
                    // taken from the SKU; if the goods is not on the bill at all, the goods info
                    // row is mapped directly.
                    saleSendBillDetails = saleSendBillDetailItems.FindAll(p => p.GoodsId == GoodsId);
                    ErpNetSaleSendBillDfDetail saleSendBillDetailItem = new ErpNetSaleSendBillDfDetail();
                    if (saleSendBillDetails != null && saleSendBillDetails.Count > 0)
                    {
                        var detailJson = JsonConvert.SerializeObject(saleSendBillDetails[0]);
                        saleSendBillDetailItem = JsonConvert.DeserializeObject<ErpNetSaleSendBillDfDetail>(detailJson);
                        saleSendBillDetailItem.GoodsId = GoodsId;
                        saleSendBillDetailItem.ColorId = ColorId;
                        saleSendBillDetailItem.SizeId = SizeId;
                        saleSendBillDetailItem.SpecId = SpecId;
                        saleSendBillDetailItem.Quantity = qty;
                    }
                    else
                    {
                        saleSendBillDetailItem = dr.Comrade_ToObject<ErpNetSaleSendBillDfDetail>();
                    }

                    saleSendBillDetailItem.SaleSendBillId = saleSendBillItem.SaleSendBillId;
                    saleSendBillDetailItem.Quantity = qty;
                    saleSendBillDetailItem.LogisticsID = orderItem.lc_id;
                    saleSendBillDetailItem.ExpressNo = orderItem.l_id;
                    saleSendBillDetailItem.Weight = DataConverter.ToDecimal(orderItem.f_weight);
                    saleSendBillDetailItem.PostFee = DataConverter.ToDecimal(orderItem.freight);
                    saleSendBillDfDetails.Add(saleSendBillDetailItem);
                }
            }
            // Every new row is tagged with the o_id as SendGoodsBillId, which is what
            // CreadeDownloadBill looks for to tell that this order was already applied. All rows
            // are inserted together after the loop.
            saleSendBillDfDetails.ForEach(p => p.SendGoodsBillId = orderItem.o_id.ToString());
            EntityHelper.InsertByEntity(saleSendBillDfDetails);
            // The trade is loaded through the bill's TradeId so UpdateAddress can compare and
            // update the receiver data. The returned id is the existing bill's; no new bill number
            // is drawn.
            var tradeItem = EntityHelper.GetEntityByField<ECTrade>("TradeId", saleSendBillItem.TradeId);
            UpdateAddress(orderItem, tradeItem, saleSendBillItem.SaleSendBillId);
            return saleSendBillItem.SaleSendBillId;
        }

        /// <summary>
        /// 生成网售发货单
        /// </summary>
        /// <param name="orderItem">聚水潭订单</param>
        /// <param name="tradeItem">网售工单</param>
        /// <param name="billIndex">订单货品明细操作次数</param>
        /// <returns></returns>
        private string CreateNetSaleSendBill(OrdersOutSimpleQueryResponseItem orderItem, ECTrade tradeItem, int billIndex = 0)
        {
            // Creates a new network send bill for a trade, with header data from the order and the
            // trade and lines allocated against the trade's detail rows. The mapped warehouse
            // becomes SendWarehouseId; a missing mapping throws before a bill number is drawn.
            var warehouseItem = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", orderItem.wms_co_id.ToString() + "_1");
            if (warehouseItem == null) throw new Exception("找不到对应的发货仓库单位:" + orderItem.wms_co_id);
            var orderSkuItems = orderItem.items;
            string skusString = orderSkuItems.Comrade_Join("sku_id", ",", true);
            DataTable dtGoodsItem = ECApiUtils.GetGoodsInfoBySkus(skusString);
            var tradeDetials = EntityHelper.GetListByWhere_NoLock<ECTradeDetail>("WHERE TradeId = @TradeId", new { TradeId = tradeItem.TradeId });
            // The bill number is drawn for the trade's branch, not for the branch of the download
            // request.
            string saleSendBillId = SingletonUtils.GetInstance().GetNo("ErpNetSaleSendBill", tradeItem.BranchId);
            ErpNetSaleSendBill saleSendBillItem = new ErpNetSaleSendBill();
            saleSendBillItem.SaleSendBillId = saleSendBillId;
            // ManualNo holds the o_id so CreadeDownloadBill can find this bill on later downloads
            // of the same order.
            saleSendBillItem.ManualNo = orderItem.o_id.ToString();
            saleSendBillItem.LogisticsID = orderItem.lc_id;
            saleSendBillItem.ExpressNo = orderItem.l_id;
            saleSendBillItem.Weight = DataConverter.ToDecimal(orderItem.f_weight);
            saleSendBillItem.PostFee = DataConverter.ToDecimal(orderItem.freight);
            saleSendBillItem.TradeId = tradeItem.TradeId;
            saleSendBillItem.SendWarehouseId = warehouseItem.WarehouseId;
            // Bill date and send time both come from io_date through DataConverter.ToDateNoNull.
            saleSendBillItem.SaleSendBillDate = DataConverter.ToDateNoNull(orderItem.io_date);
            saleSendBillItem.SendTime = saleSendBillItem.SaleSendBillDate;
            saleSendBillItem.CustomerId = tradeItem.CustomerId;
            saleSendBillItem.ReceiverName = orderItem.receiver_name;
            saleSendBillItem.ReceiverState = orderItem.receiver_state;
            saleSendBillItem.ReceiverCity = orderItem.receiver_city;
            saleSendBillItem.ReceiverDistrict = orderItem.receiver_district;
            saleSendBillItem.ReceiverWay = tradeItem.ReceiverWay;
            saleSendBillItem.ReceiverPhone = orderItem.receiver_phone;
            saleSendBillItem.BuyerRemark = tradeItem.BuyerRemark;
            saleSendBillItem.Address = orderItem.receiver_address;
            // The bill starts in WAIT_SELLER_SEND_GOODS; CreadeDownloadBill treats only
            // WAIT_BUYER_CONFIRM_GOODS and TRADE_FINISHED as shipped.
            saleSendBillItem.Status = "WAIT_SELLER_SEND_GOODS";
            saleSendBillItem.Remark = DataConverter.ToString(tradeItem.BuyerRemark);
            saleSendBillItem.TradeFrom = "电商-已发货";
            saleSendBillItem.BranchId = tradeItem.BranchId;
            saleSendBillItem.BuyerRemark = tradeItem.BuyerRemark;
            saleSendBillItem.VIPNo = tradeItem.VIPNo;
            saleSendBillItem.CreateTime = DateTime.Now;
            saleSendBillItem.CreateUserName = "聚水潭下载";
            saleSendBillItem.UpdateTime = DateTime.Now;
            saleSendBillItem.UpdateUserName = "聚水潭下载";
            List<ErpNetSaleSendBillDetail> saleSendBillDetails = new List<ErpNetSaleSendBillDetail>();
            foreach (var skusItem in orderSkuItems)
            {
                var drArray = dtGoodsItem.Select("GYSku_code = '" + (skusItem.sku_id ?? "").Replace("'", "''") + "'");
                if (drArray == null || drArray.Length == 0) throw new Exception("找不到SKU" + skusItem.sku_id + "对应商品信息");
                var dr = drArray[0];
                long GoodsId = dr["GoodsId"].ToLong();
                long ColorId = dr["ColorId"].ToLong();
                long SizeId = dr["SizeId"].ToLong();
                long SpecId = dr["SpecId"].ToLong();
                // The quantity is an integer here, while the Df path works in decimal.
                int qty = skusItem.qty.ToInt();
                // Allocation against trade lines follows the same rules as in
                // CreateNetSaleSendBill_Df: exact variant with a positive remaining quantity, in
                // list order, reducing the loaded trade lines so later SKUs see the remainder.
                // Example: qty 2 against a trade line of 5 gives a bill line of 2 and leaves 3 on
                // the trade line.
                var tradeDetails = tradeDetials.FindAll(p => p.GoodsId == GoodsId && p.ColorId == ColorId && p.SizeId == SizeId && p.SpecId == SpecId && p.Quantity > 0);
                if (billIndex > 0 || (tradeDetails != null && tradeDetails.Count > 0))
                {
                    foreach (var tradeDetailTemp in tradeDetails)
                    {
                        var detailJson = JsonConvert.SerializeObject(tradeDetailTemp);
                        ErpNetSaleSendBillDetail saleSendBillDetail = JsonConvert.DeserializeObject<ErpNetSaleSendBillDetail>(detailJson);
                        saleSendBillDetail.SaleSendBillId = saleSendBillItem.SaleSendBillId;
                        if (qty < tradeDetailTemp.Quantity)
                        {
                            tradeDetailTemp.Quantity -= qty;
                            saleSendBillDetail.Quantity = qty;
                            qty = 0;
                        }
                        else
                        {
                            qty -= tradeDetailTemp.Quantity;
                            tradeDetailTemp.Quantity = 0;
                        }
                        // Unlike the Df path, these lines get no logistics fields; express number,
                        // weight and postage sit on the header.
                        saleSendBillDetails.Add(saleSendBillDetail);
                    }
                }
                else  if (billIndex == 0)
                {
                    // Fallback for a variant not on the trade: copy the first trade line of the
                    // same goods with the SKU's variant ids and quantity, or map the goods info
                    // row when the goods is not on the trade.
                    tradeDetails = tradeDetials.FindAll(p => p.GoodsId == GoodsId);
                    ErpNetSaleSendBillDetail saleSendBillDetail = new ErpNetSaleSendBillDetail();
                    if (tradeDetails != null && tradeDetails.Count > 0)
                    {
                        var detailJson = JsonConvert.SerializeObject(tradeDetails[0]);
                        saleSendBillDetail = JsonConvert.DeserializeObject<ErpNetSaleSendBillDetail>(detailJson);
                        saleSendBillDetail.GoodsId = GoodsId;
                        saleSendBillDetail.ColorId = ColorId;
                        saleSendBillDetail.SizeId = SizeId;
                        saleSendBillDetail.SpecId = SpecId;
                        saleSendBillDetail.Quantity = qty;
                    }
                    else
                    {
                        saleSendBillDetail = dr.Comrade_ToObject<ErpNetSaleSendBillDetail>();
                    }

                    saleSendBillDetail.SaleSendBillId = saleSendBillItem.SaleSendBillId;
                    saleSendBillDetail.Quantity = qty;
                    saleSendBillDetails.Add(saleSendBillDetail);
                }
            }
            // Details are attached to the header and handed to InsertByEntity in one call after
            // every SKU was resolved, so a SKU failure above leaves no bill behind.
            saleSendBillItem.Details = saleSendBillDetails;
            EntityHelper.InsertByEntity(saleSendBillItem, true);
            // UpdateAddress runs after the insert, so when the order's address differs from the
            // trade's, it rewrites the receiver data of the bill just created and of the trade.
            UpdateAddress(orderItem, tradeItem, saleSendBillId);
            return saleSendBillId;
        }

        /// <summary>
        /// 生成出库单
        /// </summary>
        /// <param name="orderOutSimpleQueryItem">聚水潭订单数据</param>
        /// <param name="BranchId">门店ID</param>
        /// <returns></returns>
        private string CreateDelivery(OrdersOutSimpleQueryResponseItem orderOutSimpleQueryItem, long BranchId)
        {
            #region 检测树数据是否存在
            // Builds and inserts an ErpDelivery from the order. The shop must map to a customer,
            // wms_co_id plus "_1" must map to a warehouse, there must be at least one line and the
            // branch must have the "_NetTradeDeliveryBillType" option; any missing piece throws
            // before a delivery number is drawn.
            var customerItem = EntityHelper.GetEntityByField<GYAPICustomer>("GyCode", orderOutSimpleQueryItem.shop_id);
            var warehouseItem = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", orderOutSimpleQueryItem.wms_co_id + "_1");
            if (customerItem == null || string.IsNullOrWhiteSpace(customerItem.CustomerId)) throw new Exception("找不到对应的收货店铺：" + orderOutSimpleQueryItem.shop_id);
            if (warehouseItem == null || string.IsNullOrWhiteSpace(warehouseItem.WarehouseId)) throw new Exception("找不到对应的出货仓库：" + orderOutSimpleQueryItem.wms_co_id);
            if (orderOutSimpleQueryItem.items == null || orderOutSimpleQueryItem.items.Count == 0)
            {
                throw new Exception("找不到货品明细信息");
            }
            // The option value is a BillCode of ErpBasePriceBillType; that type's code and name
            // become the order type of lines not taken from a sorting bill.
            string priceTypeId = ECApiUtils.GetOptionByBranchId("_NetTradeDeliveryBillType", BranchId);
            if (string.IsNullOrWhiteSpace(priceTypeId)) throw new Exception("请设置电商出货单价格类型");
            var priceTypeItem = EntityHelper.GetEntityByField<ErpBasePriceBillType>("BillCode", priceTypeId);
            #endregion

            var orderSkuItems = orderOutSimpleQueryItem.items;
            string skusString = orderSkuItems.Comrade_Join("sku_id", ",", true);
            // Unlike the send-bill paths, goods info is requested with the customer id as well.
            DataTable dtGoodsItem = ECApiUtils.GetGoodsInfoBySkus(skusString, customerItem.CustomerId);
            string deliveryId = SingletonUtils.GetInstance().GetNo("ErpDelivery", BranchId);
            ErpDelivery saveDelivery = new ErpDelivery();
            saveDelivery.DeliveryID = deliveryId;
            saveDelivery.ManualNo = orderOutSimpleQueryItem.o_id.ToString();
            // The delivery date is the order's modified time, or created when modified is missing,
            // with the time of day removed by the next line.
            saveDelivery.DeliveryDate = orderOutSimpleQueryItem.modified.HasValue ? orderOutSimpleQueryItem.modified.Value : DataConverter.ToDateNoNull(orderOutSimpleQueryItem.created);
            saveDelivery.DeliveryDate = saveDelivery.DeliveryDate.Date;
            saveDelivery.WarehouseId = warehouseItem.WarehouseId;
            saveDelivery.CustomerId = customerItem.CustomerId;
            saveDelivery.Remark = orderOutSimpleQueryItem.remark;
            saveDelivery.BillSource = "电商";
            // The delivery enters the branch's "出货单审核" workflow at its start node, not submitted
            // and not completed.
            saveDelivery.CodingCode = "StartNode1";
            saveDelivery.CodingCodeText = "未提交";
            saveDelivery.IsCompleted = false;
            saveDelivery.BranchId = BranchId;
            saveDelivery.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("出货单审核", BranchId).WorkflowId;
            saveDelivery.CreateTime = DateTime.Now;
            saveDelivery.CreateUserId = 0;
            saveDelivery.CreateUserName = "聚水潭下载";
            saveDelivery.UpdateTime = DateTime.Now;
            saveDelivery.UpdateUserId = 0;
            saveDelivery.UpdateUserName = "聚水潭下载";
            saveDelivery.State = orderOutSimpleQueryItem.receiver_state;
            saveDelivery.City = orderOutSimpleQueryItem.receiver_city;
            saveDelivery.District = orderOutSimpleQueryItem.receiver_district;
            saveDelivery.Address = orderOutSimpleQueryItem.receiver_address;
            // Tel takes receiver_mobile, while the send-bill paths use receiver_phone.
            saveDelivery.Tel = orderOutSimpleQueryItem.receiver_mobile;
            saveDelivery.ReceiptPerson = orderOutSimpleQueryItem.receiver_name;
            // goodsIndex numbers the goods lines of this delivery: each new line gets
            // GetBillGoodsId(deliveryId, goodsIndex) and the counter then rises, so the first line
            // uses 1, the second 2, and so on.
            int goodsIndex = 1;
            List<ErpDeliveryGoods> delGoodss = new List<ErpDeliveryGoods>();
            StringBuilder strSql = new StringBuilder();
            #region 组装出货单货品明细
            // When so_id names a sorting bill, quantities are first allocated against that bill's
            // goods details, which supply order type, order id and prices; any quantity they do
            // not cover is handled by the loop after this region.
            ErpSorting sortItem = null;
            if (!string.IsNullOrWhiteSpace(orderOutSimpleQueryItem.so_id)) sortItem = EntityHelper.GetEntityByField<ErpSorting>("SortingID", orderOutSimpleQueryItem.so_id);
            if (sortItem != null)
            {
                strSql.Length = 0;
                // One row per sorting goods detail, carrying the variant quantity together with
                // the order type and price columns of its goods line.
                strSql.AppendLine("SELECT A.SortingID,B.OrderID,B.GoodsId,C.ColorId,C.SizeId,C.SpecId,C.Quantity");
                strSql.AppendLine(",A.OrderType,A.OrderTypeText,B.Price,B.UnitPrice,B.JUnitPrice,B.Discount,B.JDiscount");
                strSql.AppendLine("FROM dbo.ErpSorting A");
                strSql.AppendLine("JOIN dbo.ErpSortingGoods B ON A.SortingID = B.SortingID");
                strSql.AppendLine("JOIN dbo.ErpSortingGoodsDetail C ON B.SortingGoodsID = C.SortingGoodsID");
                strSql.AppendLine("WHERE A.SortingID = @SortingID");
                // Sorting rows are loaded once; their Quantity column then serves as a running
                // balance that is written back as lines consume it.
                DataTable sortGoodsTable = new SQLHelper().ExecuteDataTable(strSql.ToString(),
                    new { SortingID = sortItem.SortingID });
                foreach (OrdersOutSimpleQuerySkuItem skusItem in orderSkuItems)
                {
                    var drArray = dtGoodsItem.Select("GYSku_code = '" + (skusItem.sku_id ?? "").Replace("'", "''") + "'");
                    if (drArray == null || drArray.Length == 0) throw new Exception("找不到Sku：" + skusItem.sku_id + "，对应商品信息");
                    var dr = drArray[0];
                    long GoodsId = dr["GoodsId"].ToLong();
                    long ColorId = dr["ColorId"].ToLong();
                    long SizeId = dr["SizeId"].ToLong();
                    long SpecId = dr["SpecId"].ToLong();
                    // Exact variant match among sorting rows that still have quantity left; the
                    // filter values are numeric ids, so no quoting is needed.
                    var sortDr = sortGoodsTable.Select(string.Format("GoodsId = {0} AND ColorId = {1} AND SizeId = {2} AND SpecId = {3} AND Quantity > 0", GoodsId, ColorId, SizeId, SpecId));
                    if (sortDr != null && sortDr.Length > 0)
                    {
                        foreach (var row in sortDr)
                        {
                            var rowQty = DataConverter.ToInt(row["Quantity"]);
                            ErpDeliveryGoods goodsTemp = row.Comrade_ToObject<ErpDeliveryGoods>();
                            if (goodsTemp.OrderID == null) goodsTemp.OrderID = "";
                            // Delivery lines are grouped by goods, sorting bill and order id, so
                            // several sorting rows of the same goods and order feed one delivery
                            // line with several detail rows.
                            var deliveryGoods = delGoodss.Find(p => p.GoodsId == goodsTemp.GoodsId && p.SortingID == sortItem.SortingID && p.OrderID == goodsTemp.OrderID);
                            if (deliveryGoods == null)
                            {
                                deliveryGoods = row.Comrade_ToObject<ErpDeliveryGoods>();
                                deliveryGoods.GoodsDetails = new List<ErpDeliveryGoodsDetail>();
                                // The line is reset to 0 and then built only from the quantities
                                // of its details.
                                deliveryGoods.Quantity = 0;
                                deliveryGoods.DeliveryGoodsID = ECApiUtils.GetBillGoodsId(deliveryId, goodsIndex);
                                goodsIndex++;
                                delGoodss.Add(deliveryGoods);
                            }
                            var deliveryGoodsDetail = row.Comrade_ToObject<ErpDeliveryGoodsDetail>();
                            deliveryGoodsDetail.DeliveryGoodsID = deliveryGoods.DeliveryGoodsID;
                            // The SKU quantity on the order item itself is consumed. Example: SKU
                            // qty 5 against rows of 3 and 4: 3 is not above 5, so the row drops to
                            // 0 and qty to 2, and the detail keeps the quantity mapped before the
                            // row was changed; 4 is above 2, so the detail gets 2, the row keeps 2
                            // and qty becomes 0. Writing rows back keeps exhausted ones out of the
                            // Quantity > 0 filter for later SKUs.
                            if (rowQty > skusItem.qty)
                            {
                                deliveryGoodsDetail.Quantity = skusItem.qty;
                                row["Quantity"] = rowQty - skusItem.qty;
                                skusItem.qty = 0;
                            }
                            else
                            {
                                row["Quantity"] = 0;
                                skusItem.qty -= rowQty;
                            }
                            deliveryGoods.Quantity += deliveryGoodsDetail.Quantity;
                            deliveryGoods.GoodsDetails.Add(deliveryGoodsDetail);
                        }
                    }
                    else
                    {
                        // With no exact variant match, the first sorting line of the same goods
                        // supplies order type and price, and the detail takes the SKU's own
                        // variant and full quantity.
                        sortDr = sortGoodsTable.Select(string.Format("GoodsId = {0}", GoodsId));
                        if (sortDr != null && sortDr.Length > 0)
                        {
                            var goodsTemp = sortDr[0].Comrade_ToObject<ErpDeliveryGoods>();
                            if (goodsTemp.OrderID == null) goodsTemp.OrderID = "";
                            var deliveryGoods = delGoodss.Find(p => p.GoodsId == GoodsId && p.SortingID == sortItem.SortingID && p.OrderID == "");
                            if (deliveryGoods == null)
                            {
                                deliveryGoods = sortDr[0].Comrade_ToObject<ErpDeliveryGoods>();
                                deliveryGoods.GoodsDetails = new List<ErpDeliveryGoodsDetail>();
                                deliveryGoods.Quantity = 0;
                                deliveryGoods.DeliveryGoodsID = ECApiUtils.GetBillGoodsId(deliveryId, goodsIndex);
                                goodsIndex++;
                                delGoodss.Add(deliveryGoods);
                            }
                            var deliveryGoodsDetail = dr.Comrade_ToObject<ErpDeliveryGoodsDetail>();
                            deliveryGoodsDetail.Quantity = skusItem.qty.ToDecimal();
                            deliveryGoodsDetail.DeliveryGoodsID = deliveryGoods.DeliveryGoodsID;
                            deliveryGoods.Quantity += deliveryGoodsDetail.Quantity;
                            deliveryGoods.GoodsDetails.Add(deliveryGoodsDetail);
                            // Setting qty to 0 keeps this SKU out of the loop after the region.
                            skusItem.qty = 0;
                        }
                        else
                        {
                            // Goods absent from the sorting bill: a line built from the goods info
                            // row still carries the sorting bill's order type and id, with an
                            // empty OrderID, and is priced at the SKU's sale_price.
                            ErpDeliveryGoods goodsTemp = dr.Comrade_ToObject<ErpDeliveryGoods>();
                            var deliveryGoods = delGoodss.Find(p => p.GoodsId == goodsTemp.GoodsId);
                            if (deliveryGoods == null)
                            {
                                deliveryGoods = dr.Comrade_ToObject<ErpDeliveryGoods>();
                                deliveryGoods.OrderType = sortItem.OrderType;
                                deliveryGoods.OrderTypeText = sortItem.OrderTypeText;
                                deliveryGoods.SortingID = sortItem.SortingID;
                                deliveryGoods.OrderID = "";
                                deliveryGoods.Quantity = 0;
                                deliveryGoods.DeliveryGoodsID = ECApiUtils.GetBillGoodsId(deliveryId, goodsIndex);
                                deliveryGoods.Price = skusItem.sale_price.ToDecimal();
                                // Discount is the ratio of the sale price to UnitPrice, or 0 when
                                // UnitPrice is 0. Example: sale_price 80 and UnitPrice 100 give
                                // 0.8; JDiscount is worked out the same way from JUnitPrice.
                                if (deliveryGoods.UnitPrice == 0) deliveryGoods.Discount = 0;
                                else deliveryGoods.Discount = deliveryGoods.Price / deliveryGoods.UnitPrice;
                                if (deliveryGoods.JUnitPrice == 0) deliveryGoods.JDiscount = 0;
                                else deliveryGoods.JDiscount = deliveryGoods.Price / deliveryGoods.JUnitPrice;
                                deliveryGoods.GoodsDetails = new List<ErpDeliveryGoodsDetail>();
                                goodsIndex++;
                                delGoodss.Add(deliveryGoods);
                            }
                            var deliveryGoodsDetail = dr.Comrade_ToObject<ErpDeliveryGoodsDetail>();
                            deliveryGoodsDetail.Quantity = skusItem.qty.ToDecimal();
                            deliveryGoodsDetail.DeliveryGoodsID = deliveryGoods.DeliveryGoodsID;
                            deliveryGoods.Quantity = deliveryGoodsDetail.Quantity + deliveryGoods.Quantity;
                            deliveryGoods.GoodsDetails.Add(deliveryGoodsDetail);
                            skusItem.qty = 0;
                        }
                    }
                }
            }
            #endregion

            // Second pass: any SKU with quantity left, either because there is no sorting bill or
            // because the sorting rows did not cover it, becomes a line priced from sale_price
            // with the configured price type.
            foreach (OrdersOutSimpleQuerySkuItem skusItem in orderSkuItems)
            {
                if (skusItem.qty <= 0) continue;
                var drArray = dtGoodsItem.Select("GYSku_code = '" + (skusItem.sku_id ?? "").Replace("'", "''") + "'");
                if (drArray == null || drArray.Length == 0) throw new Exception("找不到Sku：" + skusItem.sku_id + "，对应商品信息");
                var dr = drArray[0];
                long GoodsId = dr["GoodsId"].ToLong();
                long ColorId = dr["ColorId"].ToLong();
                long SizeId = dr["SizeId"].ToLong();
                long SpecId = dr["SpecId"].ToLong();
                ErpDeliveryGoods goodsTemp;
                #region 生成出货单
                // The goods info row supplies the goods columns; order type and name come from the
                // configured price type.
                goodsTemp = dr.Comrade_ToObject<ErpDeliveryGoods>();
                goodsTemp.OrderType = priceTypeItem.BillCode;
                goodsTemp.OrderTypeText = priceTypeItem.BillName;
                goodsTemp.Quantity = DataConverter.ToDecimal(skusItem.qty);
                // Lines are matched by GoodsId alone, so leftover quantity of goods already placed
                // from the sorting bill is added to that line and keeps its order type and price.
                var dgoods = delGoodss.Find(p => p.GoodsId == goodsTemp.GoodsId);
                if (dgoods == null)
                {
                    goodsTemp.DeliveryGoodsID = ECApiUtils.GetBillGoodsId(deliveryId, goodsIndex);
                    goodsIndex++;
                    goodsTemp.Price = DataConverter.ToDecimal(skusItem.sale_price);
                    if (goodsTemp.UnitPrice == 0) goodsTemp.Discount = 0;
                    else goodsTemp.Discount = goodsTemp.Price / goodsTemp.UnitPrice;
                    if (goodsTemp.JUnitPrice == 0) goodsTemp.JDiscount = 0;
                    else goodsTemp.JDiscount = goodsTemp.Price / goodsTemp.JUnitPrice;
                    goodsTemp.GoodsDetails = new List<ErpDeliveryGoodsDetail>();
                    delGoodss.Add(goodsTemp);
                }
                else
                {
                    dgoods.Quantity = goodsTemp.Quantity + dgoods.Quantity;
                    goodsTemp = dgoods;
                }
                // Each SKU still gets its own detail row with its variant ids, under whichever
                // goods line was chosen.
                var detailTemp = dr.Comrade_ToObject<ErpDeliveryGoodsDetail>();
                detailTemp.Quantity = DataConverter.ToDecimal(skusItem.qty);
                detailTemp.DeliveryGoodsID = goodsTemp.DeliveryGoodsID;
                goodsTemp.GoodsDetails.Add(detailTemp);
                #endregion
            }
            saveDelivery.Goodss = delGoodss;
            // Header, lines and details go to InsertByEntity in one call after all lines were
            // resolved; CreateFreight then adds the shipping record, and an exception from it
            // leaves the delivery inserted and reaches the catch in CreadeDownloadBill.
            EntityHelper.InsertByEntity(saveDelivery, true);
            CreateFreight(orderOutSimpleQueryItem, saveDelivery);
            return deliveryId;
        }

        /// <summary>
        /// 生成物流单
        /// </summary>
        /// <param name="orderOutSimpleQueryItem"></param>
        /// <param name="saveDelivery"></param>
        private void CreateFreight(OrdersOutSimpleQueryResponseItem orderOutSimpleQueryItem, ErpDelivery saveDelivery)
        {
            // Writes one ErpFreight row for the order's express number and the given delivery.
            // Without an express number nothing is written, and an express number already present
            // in ErpFreight is not inserted again, so repeated calls for the same order add at
            // most one row per express number.
            if (string.IsNullOrWhiteSpace(orderOutSimpleQueryItem.l_id)) return;
            if (new SQLHelper().CheckHasData("ErpFreight", "ExpressNo", orderOutSimpleQueryItem.l_id)) return;
            DateTime dateNow = DateTime.Now;
            // The freight number is drawn for the delivery's branch.
            string freightId = SingletonUtils.GetInstance().GetNo("ErpFreight", saveDelivery.BranchId);
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("INSERT INTO dbo.ErpFreight( FreightId ,DeliveryId ,CustomerId ,SendType ,SendDate ,LogisticsId ,ExpressNo ");
            strSql.AppendLine(",[Weight] ,Insured ,Postage ,Contacts ,RecipientPhone ,RecipientAddress ,FreightState ");
            strSql.AppendLine(",Remark ,BranchId ,CreateTime ,CreateUserId ,CreateUserName ,UpdateTime ,UpdateUserId ,UpdateUserName)");
            strSql.AppendLine("VALUES(@FreightId ,@DeliveryId ,@CustomerId ,@SendType ,@SendDate ,@LogisticsId ,@ExpressNo ");
            strSql.AppendLine(",@Weight ,0 ,@Postage ,@Contacts ,@RecipientPhone ,@RecipientAddress ,@FreightState ");
            strSql.AppendLine(",@Remark ,@BranchId ,@CreateTime ,0 ,@CreateUserName ,@UpdateTime ,0 ,@UpdateUserName)");
            SqlParameterList sqlParameter = new SqlParameterList();
            sqlParameter.Add("FreightId", freightId);
            sqlParameter.Add("DeliveryId", saveDelivery.DeliveryID);
            sqlParameter.Add("CustomerId", saveDelivery.CustomerId);
            sqlParameter.Add("SendType", "快递");
            sqlParameter.Add("SendDate", saveDelivery.DeliveryDate);
            sqlParameter.Add("LogisticsId", orderOutSimpleQueryItem.lc_id);
            sqlParameter.Add("ExpressNo", orderOutSimpleQueryItem.l_id);
            // Weight uses the order's weight, not the f_weight the send-bill paths use; a missing
            // weight or freight is sent as the string "0".
            sqlParameter.Add("Weight", orderOutSimpleQueryItem.weight.HasValue ? orderOutSimpleQueryItem.weight.Value.ToString() : "0");
            sqlParameter.Add("Postage", orderOutSimpleQueryItem.freight.HasValue ? orderOutSimpleQueryItem.freight.Value.ToString() : "0");
            sqlParameter.Add("Contacts", orderOutSimpleQueryItem.receiver_name ?? "");
            sqlParameter.Add("RecipientPhone", orderOutSimpleQueryItem.receiver_mobile ?? "");
            sqlParameter.Add("RecipientAddress", orderOutSimpleQueryItem.receiver_address ?? "");
            sqlParameter.Add("FreightState", "已发");
            // The remark ties the freight row to the o_id and appends the order's remark; a null
            // remark adds nothing after the separator.
            sqlParameter.Add("Remark", "聚水潭电商出货单：" + orderOutSimpleQueryItem.o_id.ToString() + "；" + orderOutSimpleQueryItem.remark);
            sqlParameter.Add("BranchId", saveDelivery.BranchId);
            sqlParameter.Add("CreateTime", dateNow);
            sqlParameter.Add("CreateUserName", "聚水潭下载");
            sqlParameter.Add("UpdateTime", dateNow);
            sqlParameter.Add("UpdateUserName", "聚水潭下载");
            new SQLHelper().ExecuteNonQuery(strSql.ToString(), sqlParameter);
        }

        /// <summary>
        /// 更新电商收货地址
        /// </summary>
        /// <param name="orderItem">聚水潭订单</param>
        /// <param name="tradeItem">电商订单</param>
        /// <param name="SaleSendBillId">电商发货单Id</param>
        private void UpdateAddress(OrdersOutSimpleQueryResponseItem orderItem, ECTrade tradeItem, string SaleSendBillId)
        {
            // Acts only when the order's receiver_address differs from the trade's Address by
            // exact string comparison; a change to name, phone or region alone, with the same
            // address, is not written.
            if (orderItem.receiver_address != tradeItem.Address)
            {
                // The statements run in the callback given to SQLHelper.TryTran, using the helper
                // it passes in, and are sent as one batch.
                new SQLHelper().TryTran((sqlHelper) =>
                {
                    // A blank receiver_name skips the update entirely, so an order without
                    // receiver data does not overwrite the stored receiver with empty values.
                    if (!string.IsNullOrWhiteSpace(orderItem.receiver_name))
                    {
                        StringBuilder strSql = new StringBuilder();
                        strSql.Length = 0;
                        strSql.AppendLine("UPDATE ErpNetSaleSendBill SET UpdateUserName='聚水潭下载更新发货信息',UpdateTime=GETDATE()");
                        strSql.AppendLine(",ReceiverName=@receiver_name");
                        strSql.AppendLine(",Address=@receiver_address");
                        strSql.AppendLine(",ReceiverCity=@receiver_city");
                        strSql.AppendLine(",ReceiverPhone=@receiver_phone");
                        strSql.AppendLine(",ReceiverState=@receiver_state");
                        strSql.AppendLine(",ReceiverDistrict=@receiver_district");
                        strSql.AppendLine("WHERE SaleSendBillId = @SaleSendBillId");
                        strSql.AppendLine("UPDATE dbo.ECTrade SET ReceiverName = @receiver_name,ReceiverPhone = @receiver_phone,ReceiverState = @receiver_state");
                        strSql.AppendLine(",ReceiverCity = @receiver_city,ReceiverDistrict = @receiver_district,[Address] = @receiver_address");
                        strSql.AppendLine("WHERE TradeId = @TradeId");
                        // Each address change is also recorded in ErpTradeModifyRecord with old
                        // and new values under the column name "收货地址".
                        strSql.AppendLine("INSERT INTO dbo.ErpTradeModifyRecord( TradeId ,ColumnName ,CurrentValue ,ChangeValue ,UpdateTime ,UpdateUserId ,UpdateUserName)");
                        strSql.AppendLine("VALUES(@TradeId, '收货地址', @OldValueAddress, @NewValueAddress, GETDATE(), 0, '电商')");
                        SqlParameterList sqlParameter = new SqlParameterList();
                        sqlParameter.Add("receiver_name", orderItem.receiver_name);
                        sqlParameter.Add("receiver_address", orderItem.receiver_address);
                        sqlParameter.Add("receiver_city", orderItem.receiver_city);
                        sqlParameter.Add("receiver_state", orderItem.receiver_state);
                        sqlParameter.Add("receiver_phone", orderItem.receiver_phone);
                        sqlParameter.Add("receiver_district", orderItem.receiver_district);
                        // Old and new values are state, city, district and address joined without
                        // separators, then a hyphen and the receiver name, with null parts as
                        // empty. Example: state "S", city "C", district "D", address "A" and name
                        // "N" give "SCDA-N".
                        sqlParameter.Add("OldValueAddress", (tradeItem.ReceiverState ?? "") + (tradeItem.ReceiverCity ?? "") + (tradeItem.ReceiverDistrict ?? "") + (tradeItem.Address ?? "") + "-" + tradeItem.ReceiverName);
                        sqlParameter.Add("NewValueAddress", (orderItem.receiver_state ?? "") + (orderItem.receiver_city ?? "") + (orderItem.receiver_district ?? "") + (orderItem.receiver_address ?? "") + "-" + orderItem.receiver_name);
                        sqlParameter.Add("SaleSendBillId", SaleSendBillId);
                        sqlParameter.Add("TradeId", tradeItem.TradeId);
                        sqlHelper.ExecuteNonQuery(strSql.ToString(), sqlParameter);
                    }
                });
            }
        }

        public SynchResult QimenDownload(SynchDownload synchDownload)
        {
            // Same flow as Download, but the page is fetched through the Qimen API with the
            // branch's API info, and each returned record is turned by QmToItem into the item type
            // CreadeDownloadBill expects.
            SynchResult synchResult = new SynchResult();
            DataTable downDataTable = new DataTable();
            downDataTable.Columns.Add("yBillId", typeof(string));
            downDataTable.Columns.Add("billType", typeof(string));
            downDataTable.Columns.Add("billId", typeof(string));
            JushuitanSaleoutListQueryRequest ordersOutSimpleQuery = new JushuitanSaleoutListQueryRequest();
            ordersOutSimpleQuery.PageIndex = synchDownload.PageIndex;
            ordersOutSimpleQuery.PageSize = synchDownload.PageSize;
            // The time range is sent as "yyyy-MM-dd HH:mm:ss" strings.
            if (synchDownload.ContainsKey("BeginModifiedTime")) ordersOutSimpleQuery.StartTime = synchDownload.GetWhereItem_Date("BeginModifiedTime").Value.ToString("yyyy-MM-dd HH:mm:ss");
            if (synchDownload.ContainsKey("EndModifiedTime")) ordersOutSimpleQuery.EndTime = synchDownload.GetWhereItem_Date("EndModifiedTime").Value.ToString("yyyy-MM-dd HH:mm:ss");
            // CustomerCode is read as a number here, while Download passes it as text.
            if (synchDownload.ContainsKey("CustomerCode")) ordersOutSimpleQuery.ShopId = synchDownload.GetWhereItem_Long("CustomerCode");
            if (synchDownload.ContainsKey("BillId")) ordersOutSimpleQuery.SoIds = synchDownload.GetWhereItem_String("BillId", "").Split(',').ToList();
            ordersOutSimpleQuery.Status = "Confirmed";
            QimenApiInfo apiInfo = ECApiUtils.GetTaobaoApiInfo(synchDownload.BranchId);
            // A branch without Qimen API info, or with a blank Url, gets success with no data, so
            // the caller sees neither an error nor has_next.
            if (apiInfo == null || string.IsNullOrWhiteSpace(apiInfo.Url))
            {
                synchResult.IsSuccess = true;
                return synchResult;
            }
            ordersOutSimpleQuery.CustomerId = apiInfo.CustomerId;
            ordersOutSimpleQuery.SetTargetAppKey(apiInfo.TargetAppKey);
            JushuitanSaleoutListQueryResponse response = QimenUtility.QmExecute(ordersOutSimpleQuery, synchDownload.BranchId, "", apiInfo);
            // Code "1" means success on this route. On failure the more specific SubMessage is
            // preferred over Message as the error text.
            if (response.Code != "1")
            {
                synchResult.IsSuccess = false;
                synchResult.errorCode = response.Code;
                synchResult.errorDesc = string.IsNullOrWhiteSpace(response.SubMessage) ? response.Message : response.SubMessage;
                return synchResult;
            }
            // The response message is kept in subErrorDesc even on success.
            synchResult.subErrorDesc = response.Message;
            synchResult.IsSuccess = true;
            // Both a null Datas and a DataCount of 0 end the page without has_next or a result
            // table.
            if (response.Datas == null || response.DataCount == 0)
            {
                return synchResult;
            }
            // Mapped shop ids are strings, so the record's numeric ShopId is compared through
            // ToString.
            List<string> gyCustomerIds = DataUtility.GetGyCustomer(synchDownload.BranchId);
            synchResult.IsSuccess = true;
            foreach (var item in response.Datas)
            {
                //只下载相关人员的,聚水潭没区分
                if (gyCustomerIds.FindIndex(p => p == item.ShopId.ToString()) < 0) continue;
                // After conversion the order follows the same bill logic as on the Download route,
                // including the log row keyed on o_id, so an order seen on both routes is handled
                // only once.
                var orderItem = QmToItem(item);
                DBillData billData = new DBillData();
                billData.BranchId = synchDownload.BranchId;
                billData.objData = orderItem;
                billData.objJson = JsonConvert.SerializeObject(orderItem);
                var billResult = CreadeDownloadBill(billData);
                if (billResult.IsSuccess)
                {
                    var billDataTable = billResult.GetData<DataTable>("BillData");
                    if (billDataTable != null && billDataTable.Rows.Count > 0)
                    {
                        foreach (DataRow row in billDataTable.Rows)
                        {
                            downDataTable.Rows.Add(row["yBillId"], row["billType"], row["billId"]);
                        }
                    }
                }
                else
                {
                    // Failures are reported with the record's OId, the same value that keys the
                    // log row.
                    downDataTable.Rows.Add(item.OId, "ErrorBill", billResult.errorDesc);
                }
            }
            synchResult.AddDatas(new { has_next = response.HasNext, downDataTable = downDataTable });
            return synchResult;
        }

        private OrdersOutSimpleQueryResponseItem QmToItem(JushuitanSaleoutListQueryResponse.DatasDomain ordersDomain)
        {
            // Copies a Qimen record field by field into OrdersOutSimpleQueryResponseItem, turning
            // numeric ids into strings where the item type expects text and parsing amounts,
            // weights and the modified time through DataConverter.
            OrdersOutSimpleQueryResponseItem oItem = new OrdersOutSimpleQueryResponseItem();
            oItem.o_id = ordersDomain.OId;
            oItem.so_id = ordersDomain.SoId;
            oItem.co_id = ordersDomain.CoId.ToString();
            oItem.io_id = ordersDomain.IoId;
            oItem.io_date = ordersDomain.IoDate;
            oItem.shop_id = ordersDomain.ShopId.ToString();
            oItem.status = ordersDomain.Status;
            oItem.remark = ordersDomain.Remark;
            oItem.shop_buyer_id = ordersDomain.ShopBuyerId;
            oItem.wms_co_id = ordersDomain.WmsCoId;
            oItem.receiver_state = ordersDomain.ReceiverState;
            oItem.receiver_district = ordersDomain.ReceiverDistrict;
            oItem.receiver_city = ordersDomain.ReceiverCity;
            oItem.pay_amount = DataConverter.ToDecimal(ordersDomain.PayAmount);
            oItem.modified = DataConverter.ToDate(ordersDomain.Modified);
            oItem.l_id = ordersDomain.LId;
            oItem.lc_id = ordersDomain.LcId;
            oItem.weight = DataConverter.ToDecimal(ordersDomain.Weight);
            oItem.f_weight = DataConverter.ToDecimal(ordersDomain.FWeight);
            oItem.invoice_title = ordersDomain.InvoiceTitle;
            oItem.buyer_message = ordersDomain.BuyerMessage;
            oItem.is_cod = ordersDomain.IsCod;
            oItem.created = ordersDomain.Created;
            // Each record line becomes a SKU item with an integer quantity and a decimal sale
            // price; these are the lines the bill builders allocate.
            oItem.items = new List<OrdersOutSimpleQuerySkuItem>();
            foreach (var itemsDomain in ordersDomain.Items)
            {
                OrdersOutSimpleQuerySkuItem sItem = new OrdersOutSimpleQuerySkuItem();
                sItem.sku_id = itemsDomain.SkuId;
                sItem.qty = DataConverter.ToInt(itemsDomain.Qty);
                sItem.sale_price = DataConverter.ToDecimal(itemsDomain.SalePrice);
                sItem.name = itemsDomain.Name;
                sItem.ioi_id = itemsDomain.IoiId.ToString();
                sItem.properties_value = itemsDomain.PropertiesValue;
                oItem.items.Add(sItem);
            }
            return oItem;
        }
    }
}
