/*
 * Imports an order received as JSON into the ERP, and also sends ERP orders out as API requests.
 * CreadeDownloadBill parses the order and records it in GYAPIBillDownloadLog. It then calls
 * CreateErpNetSaleSendBill for each referenced e-commerce trade, or for a trade that method
 * creates. CreateErpNetSaleSendBill resolves the sending unit, builds send-bill lines from the
 * trade lines and updates the trade's SaleSendTurn flag, with CreateVipInfo and GetVipNo supplying
 * a member number for new trades. Upload works in the other direction, turning a main/detail
 * DataTable pair into one posted OrderItem. The log row keyed by "TradeOrders" and the order code
 * is the shared state, and an empty BillId on that row marks an import as pending.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.Pritalia.Entities.Qm;
using ECApi.Pritalia.Entities.Response;
using ECApi.Pritalia.Entities.Request;
using ECApi.Pritalia.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ECApi.Pritalia.Entities.Request.OrderData;
using System.Text.RegularExpressions;

namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// 订单导入ERP
    /// </summary>
    public class TradeOrders : ISynch, ICreadeDownloadBill
    {
        /// <summary>
        /// Returns success when a send bill already exists or is created, and failure with the
        /// message on a parse error or any exception. The outcome is also written back to the
        /// matching download-log row.
        /// </summary>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            SQLHelper sqlHelper = new SQLHelper();
            // A zero BranchId is filled from the option table before any numbers are drawn,
            // because GetNo and new trades both read billData.BranchId.
            if (billData.BranchId == 0)
                billData.BranchId = sqlHelper.ExecuteScalar_Int("SELECT BranchId FROM dbo.GYAPIOption");

            SynchResult result = new SynchResult();
            // Declared outside the try so the catch block can tell whether parsing got far enough
            // to know the order code it logs against.
            TaobaoPosWeborderSync taobao = null;
            try
            {
                string taobaoJsonString = billData.objJson;
                taobao = JsonConvert.DeserializeObject<TaobaoPosWeborderSync>(taobaoJsonString);

                // An order without orderWebCod is rejected even when the JSON parsed, since the
                // later Split depends on it.
                if (taobao == null || taobao.orderWebCod == null)
                {
                    // Only a caller without a ModuleCode gets a new log row here, with the raw
                    // body stored under a timestamp code instead of an order code.
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        var downloadLogInfo = new GYAPIBillDownloadLog();
                        downloadLogInfo.ModuleId = "TradeOrders";
                        downloadLogInfo.ModuleCode = System.DateTime.Now.ToString("yyyyMMddHHmmsss");
                        downloadLogInfo.ModuleBody = taobaoJsonString;
                        downloadLogInfo.DownloadTime = System.DateTime.Now;
                        downloadLogInfo.PlatformType = EcPlatformType.百胜E3.ToString();
                        EntityHelper.InsertByEntity(downloadLogInfo);
                    }

                    result.IsSuccess = false;
                    result.errorDesc = "数据解析失败";
                    return result;
                }

                // Duplicate guard: a send bill that is not closed and has the same ManualNo means
                // the order was already imported. The call then reports success without creating
                // anything.
                ErpNetSaleSendBill billExists = EntityHelper.GetEntityByWhere_NoLock<ErpNetSaleSendBill>("WHERE ManualNo = @ManualNo AND Status <> 'TRADE_CLOSED'", new { ManualNo = taobao.orderBillCode });
                if (billExists != null)
                {
                    // Pending log rows for this order code are closed out with the existing bill
                    // id, so they no longer count as pending.
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpNetSaleSendBill", BillSummary = "网售发货单", BillId = billExists.SaleSendBillId },
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode AND ISNULL(BillId,'') = ''", new { ModuleId = "TradeOrders", ModuleCode = taobao.orderBillCode }, null);

                    result.IsSuccess = true;
                    result.errorDesc = "单据已生成，请检查数据";
                    return result;
                }
                // Reuses a pending log row for this order code, or inserts one. AutoId is kept
                // because the final success update targets the row by it.
                GYAPIBillDownloadLog downloadlog = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode AND ISNULL(BillId,'') = ''", new { ModuleId = "TradeOrders", ModuleCode = taobao.orderBillCode });
                if (downloadlog == null)
                {
                    downloadlog = new GYAPIBillDownloadLog();
                    downloadlog.ModuleId = "TradeOrders";
                    downloadlog.ModuleCode = taobao.orderBillCode;
                    downloadlog.ModuleBody = taobaoJsonString;
                    downloadlog.DownloadTime = System.DateTime.Now;
                    downloadlog.PlatformType = EcPlatformType.百胜E3.ToString();
                    object autoId = EntityHelper.InsertByEntity(downloadlog);
                    downloadlog.AutoId = DataConverter.ToInt(autoId);
                }

                // A phone containing any Latin letter becomes eleven zeros. When the address is
                // also over 100 characters, every address part and the name are replaced by the
                // fixed text before they are copied into the trade, VIP and send bill.
                if (!string.IsNullOrWhiteSpace(taobao.phone) && Regex.Matches(taobao.phone, "[a-zA-Z]").Count > 0)
                {
                    taobao.phone = "00000000000";
                    if (!string.IsNullOrWhiteSpace(taobao.addres) && taobao.addres.Length > 100)
                    {
                        taobao.addres = "加密用户";
                        taobao.city = "加密用户";
                        taobao.district = "加密用户";
                        taobao.province = "加密用户";
                        taobao.name = "加密用户";
                    }
                }

                string orderwebcodlist = taobao.orderWebCod;

                // orderWebCod holds comma-separated trade ids, so "T1,T2" gives ["T1","T2"]. Only
                // the first id decides which branch below runs.
                List<string> orderwebcodids = orderwebcodlist.Split(',').ToList();

                // 获取第一个订单号
                ECTrade tradeItem = EntityHelper.GetEntityById<ECTrade>(orderwebcodids[0]);
                List<ECTradeDetail> tradeDetails = null;
                string sendBillIds = "";
                // When the first id is a known trade, every listed trade gets its own send bill.
                // Otherwise the order is matched by PlatformCode, or a new trade is created.
                if (tradeItem != null)
                {
                    // Walks the ids from last to first, so billIndex 0 is the first id and the
                    // joined result is reversed: for "T1,T2" the ids come back as the bill of T2,
                    // then the bill of T1. billIndex also controls how unmatched SKUs are handled
                    // in CreateErpNetSaleSendBill.
                    for (int billIndex = orderwebcodids.Count - 1; billIndex >= 0; billIndex--)
                    {
                        tradeDetails = null;
                        //重置订单号，后续再查询
                        string orderId = orderwebcodids[billIndex];
                        // Each id is reloaded and must exist. A missing id throws, which the catch
                        // turns into a failed result, while bills already inserted for later ids
                        // stay in place.
                        tradeItem = EntityHelper.GetEntityById<ECTrade>(orderId);
                        if (tradeItem == null)
                            throw new Exception("找不到电商订单" + orderId);
                        //保证订单未下载完成前不能下载到门店
                        string sql = " UPDATE dbo.ECTrade SET [Status] = 'WAIT_SELLER_SEND_GOODS' WHERE TradeId = '" + EscapeLiteral(tradeItem.TradeId) + "' AND TradeFrom = '电商'";
                        // The trade id is escaped because it is concatenated into the SQL text,
                        // and only rows with TradeFrom '电商' are touched.
                        sqlHelper.ExecuteNonQuery(sql);

                        if (tradeItem != null)
                            tradeDetails = EntityHelper.GetListByWhere_NoLock<ECTradeDetail>("WHERE TradeId = @TradeId", new { TradeId = tradeItem.TradeId });

                        // The same parsed order (lines, receiver and shop) is applied to every
                        // trade in the list; only the trade and its lines change per call.
                        string sendBillId = CreateErpNetSaleSendBill(taobao, tradeItem, tradeDetails, billData, sqlHelper, billIndex);

                        if (sendBillIds == "")
                            sendBillIds = sendBillId;
                        else
                            sendBillIds = sendBillIds + "," + sendBillId;
                    }
                }
                else
                {
                    // Fallback lookup by the order's own code. A closed trade is discarded so that
                    // a new trade is created instead.
                    tradeItem = EntityHelper.GetEntityByWhere_NoLock<ECTrade>("WHERE PlatformCode = @PlatformCode", new { PlatformCode = taobao.orderBillCode });
                    if (tradeItem != null)
                    {
                        if (tradeItem.Status == "TRADE_CLOSED")
                        {
                            tradeItem = null;
                            tradeDetails = null;
                        }
                        else
                        {
                            tradeDetails = EntityHelper.GetListByWhere_NoLock<ECTradeDetail>("WHERE TradeId = @TradeId", new { TradeId = tradeItem.TradeId });
                        }
                    }
                    // billIndex 0 lets the callee substitute lines for SKUs the trade does not
                    // contain exactly. With a null trade, the callee builds the trade itself.
                    sendBillIds = CreateErpNetSaleSendBill(taobao, tradeItem, tradeDetails, billData, sqlHelper, 0);
                }

                // 完成导入记录
                EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpNetSaleSendBill", BillSummary = "网售发货单", BillId = sendBillIds, ExceptionMsg = "" },
                    "WHERE AutoId = @AutoId ", new { AutoId = downloadlog.AutoId }, null);

                result.IsSuccess = true;
                result.errorDesc = "操作成功";
                return result;
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.errorDesc = ex.Message;

                // Without a parsed order there is no code to match, so the log is left unchanged.
                // Otherwise pending rows for the code get IsSuccee false and the message.
                if (taobao != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, ExceptionMsg = ex.Message },
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode AND ISNULL(BillId,'') = ''", new { ModuleId = "TradeOrders", ModuleCode = taobao.orderBillCode }, null);
                }
                return result;
            }
        }

        /// <summary>
        /// Pulling orders is not offered by this synch; callers get NotSupportedException.
        /// </summary>
        public SynchResult Download(SynchDownload synchRequest)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Validates the main and goods tables, maps the first main row to an OrderItem, and posts
        /// a request carrying exactly that one order.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable mainDataTable = synchRequest.GetData<DataTable>("MainData");

            string errorMsg = BillVerifyHelper.CheckMainInfo(mainDataTable, "gyWareCode", "gyCustCode", "BillSource");
            // A non-empty message from CheckMainInfo is returned as the failure before anything is
            // posted.
            if (!string.IsNullOrWhiteSpace(errorMsg))
            {
                SynchResult result = new SynchResult();
                result.IsSuccess = false;
                result.errorDesc = errorMsg;
                return result;
            }

            DataTable goodsDetailTable = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(goodsDetailTable);

            // Only the first main row is read; any further rows are ignored.
            DataRow mainData = mainDataTable.Rows[0];
            

            OrderItem orderInfo = new OrderItem();

            orderInfo.add_time = DataConverter.ToDate(mainData["TradeTime"]);
            orderInfo.pay_time = DataConverter.ToDate(mainData["PayTime"]);
            orderInfo.order_sn = DataConverter.ToString(mainData["TradeId"]);

            orderInfo.sd_code = DataConverter.ToString(mainData["gyCustCode"]);
            // Every order is sent with the same fixed order status, pay status and "weixin" pay
            // code.
            orderInfo.order_status = 1;
            orderInfo.pay_status = 2;
            orderInfo.consignee = DataConverter.ToString(mainData["ReceiverName"]);
            orderInfo.province_name = DataConverter.ToString(mainData["ReceiverState"]);
            orderInfo.city_name = DataConverter.ToString(mainData["ReceiverCity"]);
            orderInfo.district_name = DataConverter.ToString(mainData["ReceiverDistrict"]);
            orderInfo.address = DataConverter.ToString(mainData["Address"]);
            orderInfo.receiver_tel = DataConverter.ToString(mainData["ReceiverPhone"]);
            orderInfo.receiver_zip = 0;
            orderInfo.is_gift = 0;
            orderInfo.os_user_id = "";
            orderInfo.pos_code = null;
            orderInfo.pay_code = "weixin";

            orderInfo.vip_no = DataConverter.ToString(mainData["VipNo"]);
            // The VIP name passes through RegexChar before sending, and the receiver phone is sent
            // both as receiver_tel and mobile.
            orderInfo.user_name = ComradeSoft.Common.Function.RegexChar(DataConverter.ToString(mainData["VipName"]));
            orderInfo.mobile = DataConverter.ToString(mainData["ReceiverPhone"]);
            orderInfo.shipping_code = DataConverter.ToString(mainData["LogisticsID"]);
            orderInfo.shipping_fee = DataConverter.ToString(mainData["PostFee"]);
            orderInfo.order_amount = DataConverter.ToString(mainData["TotalAmount"]);
            orderInfo.payment = DataConverter.ToString(mainData["TotalAmount"]);
            // The amount copied from TotalAmount is discarded here; order_amount and payment are
            // recomputed from the lines below.
            orderInfo.order_amount = "0";
            decimal totalAmount = 0;
            List<OrderDetailItem> orderDetails = new List<OrderDetailItem>();
            foreach (DataRow dr in goodsDetailTable.Rows)
            {
                int quantity = DataConverter.ToInt(dr["Quantity"]);
                int rQuantity = DataConverter.ToInt(dr["rQuantity"]);
                // Lines whose Quantity does not exceed rQuantity are skipped; otherwise only the
                // remainder is sent. For example, Quantity 3, rQuantity 1 and DiscountPrice 50
                // give goods_number 2 and add 100 to the total.
                if (quantity <= rQuantity) continue;
                OrderDetailItem detail = new OrderDetailItem();
                detail.sku_sn = DataConverter.ToString(dr["SkuCode"]);
                detail.goods_price = DataConverter.ToDecimal(dr["DiscountPrice"]).ToString();
                detail.sku_sn = DataConverter.ToString(dr["SkuCode"]);
                detail.goods_number = quantity - rQuantity;
                detail.transaction_price = detail.goods_price;
                // transaction_price equals goods_price and discount is fixed at "1", so each line
                // adds price times goods_number.
                detail.discount = "1";

                totalAmount += DataConverter.ToDecimal(detail.transaction_price) * detail.goods_number;

                orderDetails.Add(detail);
            }
            orderInfo.items = orderDetails;
            // Postage is added once after the lines: 100 from the lines plus PostFee 10 gives
            // order_amount and payment of 110.
            totalAmount += DataConverter.ToDecimal(mainData["PostFee"]);
            orderInfo.order_amount = totalAmount.ToString();
            orderInfo.payment = orderInfo.order_amount;

            // 调用接口保存数据
            OrderDetailAddRequest orderDetailAddRequest = new OrderDetailAddRequest();
            orderDetailAddRequest.BranchId = synchRequest.BranchId;
            orderDetailAddRequest.billId = synchRequest.BillId;

            orderDetailAddRequest.data = new List<OrderItem>();
            // total is 1 because the request carries only the single order built above.
            orderDetailAddRequest.total = 1;
            orderDetailAddRequest.data.Add(orderInfo);

            return RequestUtility.PostGetJson(orderDetailAddRequest);
        }

        /// <summary>
        /// Finds a member by phone or creates one, and returns the VIP number. Returns an empty
        /// string when no member matches and no default grade strategy exists.
        /// </summary>
        public string CreateVipInfo(TaobaoPosWeborderSync taobao, GYAPICustomer gyCustomer, long branchId)
        {
            // Masked orders all carry the eleven-zero phone set in CreadeDownloadBill, so once a
            // member with that phone exists they all resolve to it.
            ErpVIP vip = EntityHelper.GetEntityByWhere_NoLock<ErpVIP>(" WHERE Tel1 = @Tel1", new { Tel1 = taobao.phone });
            if (vip == null)
            {
                ErpVIPGradeStrategy defaultVipGradeStrategy = EntityHelper.GetEntityByWhere_NoLock<ErpVIPGradeStrategy>(" WHERE IsDefault = 1");
                if (defaultVipGradeStrategy == null) return "";

                vip = new ErpVIP();
                // A new member gets an unused nine-digit number and the default grade, and is
                // linked to the source customer passed in, not to the sender.
                vip.VIPNo = GetVipNo();
                vip.Name = taobao.name;
                vip.Tel1 = taobao.phone;
                vip.Status = "正常";
                vip.VipGrade = defaultVipGradeStrategy.VipGrade;
                vip.CustomerID = gyCustomer.CustomerId;
                vip.CustomerName = gyCustomer.CustomerName;
                vip.City = taobao.city;
                vip.Province = taobao.province;
                vip.District = taobao.district;
                vip.Address = taobao.addres;
                vip.CreateTime = DateTime.Now;
                vip.CreateUserName = "E3下载";
                vip.UpdateTime = DateTime.Now;
                vip.UpdateUserName = "E3下载";
                vip.BranchId = branchId;
                EntityHelper.InsertByEntity(vip);
            }
            return vip.VIPNo;
        }

        /// <summary>
        /// 创建电商发货单
        /// </summary>
        /// <param name="tradeItem"></param>
        /// <param name="tradeDetails"></param>
        /// <param name="sqlHelper"></param>
        /// <returns></returns>
        public string CreateErpNetSaleSendBill(TaobaoPosWeborderSync taobao, ECTrade tradeItem, List<ECTradeDetail> tradeDetails, DBillData billData, SQLHelper sqlHelper, int billIndex)
        {
            // 按SKU汇总
            var taobaoDetailItems = new List<TaobaoPosWeborderSyncDetailItem>();
            // Order lines are merged on SKU and price by summing their quantity strings; discount
            // and reference price come from the first line of each group. For example, SKU A at 10
            // with quantities 1 and 2 becomes one line of "3", while A at 12 stays a separate
            // line.
            var details = taobao.item; //明细

            foreach (var item in details)
            {
                var exists = taobaoDetailItems.Find(p => p.skuCode == item.skuCode && p.price == item.price);
                if (exists != null)
                {
                    exists.quantity = (DataConverter.ToInt(exists.quantity) + DataConverter.ToInt(item.quantity)).ToString();
                }
                else
                {
                    TaobaoPosWeborderSyncDetailItem detailItem = new TaobaoPosWeborderSyncDetailItem();
                    detailItem.skuCode = item.skuCode;
                    detailItem.quantity = item.quantity;
                    detailItem.discount = item.discount;
                    detailItem.referencePrice = item.referencePrice;
                    detailItem.price = item.price;
                    taobaoDetailItems.Add(detailItem);
                }
            }
            // One goods lookup covers all merged SKUs. Each SKU must later find a row by
            // GYSku_code, or the method throws.
            string skuCodes = taobaoDetailItems.Comrade_Join("skuCode", ",", true);
            DataTable goodsInfoBySkus = ECApiUtils.GetGoodsInfoBySkus(skuCodes);

            int sendOrgType = 0;  //0 仓库 1 客户 2 供应商
            GYAPIWarehouse warehouse = null;
            GYAPICustomer customer = null;

            #region 检查发货方
            // The sender is resolved by shopCode in a fixed order (supplier, then warehouse, then
            // customer), and the first hit sets sendOrgType. If nothing matches, the method throws
            // before anything is written.
            GYAPISupply supply = EntityHelper.GetEntityByField<GYAPISupply>("GyCode", taobao.shopCode);
            if (supply != null)
            {
                sendOrgType = 2;
            }
            else
            {
                // 找不到供应商则找发货仓库，再找不到则找发货客户
                warehouse = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", taobao.shopCode);
                if (warehouse != null)
                {
                    sendOrgType = 0;
                }
                else
                {
                    customer = EntityHelper.GetEntityByField<GYAPICustomer>("GyCode", taobao.shopCode);
                    if (customer != null)
                    {
                        sendOrgType = 1;
                    }
                    else
                    {
                        throw new Exception("找不到对应的发货单位：" + taobao.shopCode);
                    }
                }
            }
            #endregion

            #region 创建订单
            // A trade is built here only when the caller passed none. Its customer comes from
            // lyzd_dm, not from shopCode.
            if (tradeItem == null)
            {
                // 订单来源
                GYAPICustomer gyFrom = EntityHelper.GetEntityByField<GYAPICustomer>("GyCode", taobao.lyzd_dm);
                if (gyFrom == null)
                {
                    throw new Exception("找不到来源的单位：" + taobao.lyzd_dm);
                }

                // The number comes from the ECTrade sequence for this branch, and every 'P' in it
                // is replaced by 'D'.
                string tradeId = SingletonUtils.GetInstance().GetNo(typeof(ECTrade).Name, billData.BranchId);
                // 变为续单序号
                tradeId = tradeId.Replace('P', 'D');

                tradeItem = new ECTrade();
                tradeItem.TradeId = tradeId;
                tradeItem.PlatformCode = taobao.orderBillCode;
                tradeItem.ManualNo = taobao.orderBillCode;
                tradeItem.TradeTime = DataConverter.ToDate(taobao.creationDate).Value;
                tradeItem.PayTime = DataConverter.ToDate(taobao.billTime).Value;
                tradeItem.CustomerId = gyFrom.CustomerId;
                tradeItem.BranchId = billData.BranchId;
                tradeItem.VIPNo = CreateVipInfo(taobao, gyFrom, tradeItem.BranchId);
                tradeItem.ReceiverName = taobao.name;
                tradeItem.ReceiverState = taobao.province;
                tradeItem.ReceiverCity = taobao.city;
                tradeItem.ReceiverDistrict = taobao.district;
                tradeItem.ReceiverWay = "快递到家";
                tradeItem.ReceiverPhone = taobao.phone;
                tradeItem.Address = taobao.addres;
                tradeItem.PaymentID = "MixedPay";
                tradeItem.PayWay = "混合支付";
                tradeItem.TradeFrom = "电商";
                // TotalAmount and PaymentAmount both take realMoney, so DiscountAmount is always
                // zero, and PostFee is fixed at 0.
                tradeItem.TotalAmount = DataConverter.ToDecimal(taobao.realMoney);
                tradeItem.PaymentAmount = DataConverter.ToDecimal(taobao.realMoney);
                tradeItem.PostFee = 0;
                tradeItem.DiscountAmount = tradeItem.TotalAmount - tradeItem.PaymentAmount;
                tradeItem.BranchId = billData.BranchId;
                tradeItem.BuyerRemark = taobao.gkly;
                tradeItem.SellerRemark = taobao.note + taobao.kfbz;
                // A created trade starts with SaleSendTurn 2; the update after the bill insert
                // sets the flag again from the remaining quantities.
                tradeItem.SaleSendTurn = 2;
                tradeItem.Status = "WAIT_SELLER_SEND_GOODS"; // 生成时订单状态改为待发货
                tradeItem.CreateTime = DateTime.Now;
                tradeItem.CreateUserName = "E3下载";
                tradeItem.UpdateTime = DateTime.Now;
                tradeItem.UpdateUserName = "E3下载";

                #region 生成销售订单明细
                tradeDetails = new List<ECTradeDetail>();
                DataRow[] drgoods;
                DataRow drgood;

                foreach (TaobaoPosWeborderSyncDetailItem orderItem in taobaoDetailItems)
                {
                    ECTradeDetail tradeDetailItem = new ECTradeDetail();
                    // EscapeLiteral doubles quotes so that a SKU containing an apostrophe still
                    // forms a valid DataTable filter literal.
                    drgoods = goodsInfoBySkus.Select("GYSku_code = '" + EscapeLiteral(orderItem.skuCode) + "'");
                    if (drgoods == null || drgoods.Length == 0) throw new Exception("找不到SKU" + orderItem.skuCode + "对应商品信息");

                    drgood = drgoods[0];
                    tradeDetailItem.GoodsId = DataConverter.ToLong(drgood["GoodsId"], 0);
                    tradeDetailItem.ColorId = DataConverter.ToLong(drgood["ColorId"], 0);
                    tradeDetailItem.SizeId = DataConverter.ToLong(drgood["SizeId"], 0);
                    tradeDetailItem.SpecId = DataConverter.ToLong(drgood["SpecId"], 0);
                    tradeDetailItem.Quantity = DataConverter.ToInt(orderItem.quantity);
                    tradeDetailItem.Discount = DataConverter.ToDecimal(orderItem.discount);
                    tradeDetailItem.UnitPrice = DataConverter.ToDecimal(orderItem.referencePrice);
                    tradeDetailItem.DiscountPrice = DataConverter.ToDecimal(orderItem.price);
                    // DiscountAmount holds the line total here, so quantity 3 at price 10 gives
                    // 30.
                    tradeDetailItem.DiscountAmount = tradeDetailItem.Quantity * tradeDetailItem.DiscountPrice;
                    tradeDetailItem.RetailPrice = tradeDetailItem.DiscountPrice;
                    tradeDetailItem.Status = "售";

                    tradeDetails.Add(tradeDetailItem);
                }

                tradeItem.Details = tradeDetails;
                // The trade is inserted with its Details attached before the send bill is built,
                // and the same tradeDetails list feeds the matching loop below.
                EntityHelper.InsertByEntity(tradeItem, true);
                #endregion
            }
            #endregion

            #region 创建发货单
            // 获取发货单号
            string saleSendBillId = SingletonUtils.GetInstance().GetNo(typeof(ErpNetSaleSendBill).Name, tradeItem.BranchId);

            // The bill number comes from the sequence for the trade's branch. ManualNo carries the
            // order code that the duplicate guard in CreadeDownloadBill searches for.
            ErpNetSaleSendBill newBill = new ErpNetSaleSendBill();
            newBill.SaleSendBillId = saleSendBillId;
            newBill.ManualNo = taobao.orderBillCode;
            newBill.TradeId = tradeItem.TradeId;

            // 填充发货方
            if (sendOrgType == 1)
                newBill.SendCustomerId = customer.CustomerId;
            else if (sendOrgType == 2)
                newBill.SendSupplyId = supply.SupplyId;
            else
                newBill.SendWarehouseId = warehouse.WarehouseId;

            // Dates, customer and receiving method come from the trade, while receiver name,
            // address and phone come from the order, which may be masked.
            newBill.SaleSendBillDate = tradeItem.TradeTime;
            newBill.SendTime = tradeItem.SendTime;
            newBill.CustomerId = tradeItem.CustomerId;
            newBill.ReceiverWay = tradeItem.ReceiverWay;
            newBill.ReceiverName = taobao.name;
            newBill.ReceiverState = taobao.province;
            newBill.ReceiverCity = taobao.city;
            newBill.ReceiverDistrict = taobao.district;
            newBill.ReceiverPhone = taobao.phone;
            newBill.Address = taobao.addres;
            newBill.BuyerRemark = taobao.gkly;
            newBill.Status = "WAIT_SELLER_SEND_GOODS"; // 生成时订单状态改为待发货
            newBill.Remark = DataConverter.ToString(tradeItem.BuyerRemark);
            newBill.TradeFrom = "电商";
            newBill.BranchId = tradeItem.BranchId;
            // The BuyerRemark taken from the order a few lines above is overwritten here by the
            // trade's remark, which Remark also carries.
            newBill.BuyerRemark = tradeItem.BuyerRemark;
            //以下非必填
            newBill.VIPNo = tradeItem.VIPNo;
            newBill.CreateTime = DateTime.Now;
            newBill.CreateUserName = "E3下载";
            newBill.UpdateTime = DateTime.Now;
            newBill.UpdateUserName = "E3下载";

            List<ErpNetSaleSendBillDetail> sendBillDetails = new List<ErpNetSaleSendBillDetail>();

            // 【网售发货明细表】
            DataRow[] matchedRows;
            DataRow goodsRow;
            // Each merged order line is turned into send-bill lines by matching it against the
            // trade's lines.
            foreach (TaobaoPosWeborderSyncDetailItem orderItem in taobaoDetailItems)
            {
                matchedRows = goodsInfoBySkus.Select("GYSku_code = '" + EscapeLiteral(orderItem.skuCode) + "'");
                if (matchedRows == null || matchedRows.Length == 0) throw new Exception("找不到SKU" + orderItem.skuCode + "对应商品信息");

                goodsRow = matchedRows[0];

                long GoodsId = DataConverter.ToLong(goodsRow["GoodsId"], 0);
                long ColorId = DataConverter.ToLong(goodsRow["ColorId"], 0);
                long SizeId = DataConverter.ToLong(goodsRow["SizeId"], 0);
                long SpecId = DataConverter.ToLong(goodsRow["SpecId"], 0);

                int Quantity = DataConverter.ToInt(orderItem.quantity);
                // Only trade lines with the same goods, color, size and spec, and with quantity
                // left, are candidates.
                List<ECTradeDetail> list = tradeDetails.FindAll(p => p.GoodsId == GoodsId && p.ColorId == ColorId && p.SizeId == SizeId && p.SpecId == SpecId && p.Quantity > 0);

                // Exact matches are consumed in list order. For a later trade (billIndex above 0),
                // an SKU with no exact match produces no send line at all.
                if (billIndex>0 || (list != null && list.Count > 0))
                {
                    foreach (ECTradeDetail ts in list)
                    {
                        //以下是新增发货单明细数据
                        string tsJson = JsonConvert.SerializeObject(ts);
                        // The trade line is copied into a send line through JSON before its
                        // quantity is reduced, so the copy of a fully consumed line keeps its full
                        // quantity.
                        ErpNetSaleSendBillDetail cloneTsd = JsonConvert.DeserializeObject<ErpNetSaleSendBillDetail>(tsJson);

                        cloneTsd.SaleSendBillId = newBill.SaleSendBillId;
                        if (ts.Quantity == 0) continue;
                        // For example, 5 wanted against lines of 3 and 4 gives a copy of 3 (first
                        // line to 0, 2 still wanted). It then gives a copy of 2 (second line down
                        // to 2) and stops. If the lines hold less than wanted, the rest is
                        // dropped.
                        if (Quantity < ts.Quantity)
                        {
                            ts.Quantity -= Quantity;
                            cloneTsd.Quantity = Quantity;
                            Quantity = 0;
                        }
                        else
                        {
                            Quantity -= ts.Quantity;
                            ts.Quantity = 0;
                        }
                        sendBillDetails.Add(cloneTsd);

                        if (Quantity == 0)
                        {
                            //没有剩余数量了
                            break;
                        }
                    }
                }
                else if (billIndex == 0)
                {
                    // 更改货品只保存尺码
                    list = tradeDetails.FindAll(p => p.GoodsId == GoodsId);
                    // For the first trade, an SKU with no exact match is still sent. A trade line
                    // of the same goods is copied and given this SKU's color, size, spec and
                    // quantity, or the goods row itself is mapped when no such line exists. This
                    // path leaves the trade quantities untouched.
                    ErpNetSaleSendBillDetail cloneTradeDetailSendBill = new ErpNetSaleSendBillDetail();
                    if (list != null && list.Count > 0)
                    {
                        string cloneTradeDetailJson = JsonConvert.SerializeObject(list[0]);
                        cloneTradeDetailSendBill = JsonConvert.DeserializeObject<ErpNetSaleSendBillDetail>(cloneTradeDetailJson);
                        cloneTradeDetailSendBill.GoodsId = GoodsId;
                        cloneTradeDetailSendBill.ColorId = ColorId;
                        cloneTradeDetailSendBill.SizeId = SizeId;
                        cloneTradeDetailSendBill.SpecId = SpecId;
                        cloneTradeDetailSendBill.Quantity = Quantity;
                    }
                    else
                    {
                        cloneTradeDetailSendBill = goodsRow.Comrade_ToObject<ErpNetSaleSendBillDetail>();
                    }
                    cloneTradeDetailSendBill.SaleSendBillId = newBill.SaleSendBillId;
                    cloneTradeDetailSendBill.Quantity = Quantity;
                    sendBillDetails.Add(cloneTradeDetailSendBill);
                }
            }

            newBill.Details = sendBillDetails;

            // A bill with no lines is never inserted; the exception ends this trade's processing
            // and, through the caller, the whole import.
            if (newBill.Details.Count > 0)
            {
                // The bill and its lines are inserted first, and the flag is written afterwards.
                // The quantity decrements above were made only on the in-memory tradeDetails and
                // decide the flag: no line with quantity left means SaleSendTurn 2, otherwise 1
                // with the partial description.
                EntityHelper.InsertByEntity(newBill, true);

                // 如果全部发货则这个订单为已续单
                string sql;
                // 插入成功后再修改续单标识
                if (tradeDetails.FindIndex(p => p.Quantity > 0) < 0)
                    sql = "UPDATE ECTrade SET SaleSendTurn = 2,SaleSendTurnTime=GETDATE(),SaleSendTurnDesc='电商发货' WHERE TradeId='" + EscapeLiteral(tradeItem.TradeId) + "'";
                else
                    sql = "UPDATE ECTrade SET SaleSendTurn = 1,SaleSendTurnTime=GETDATE(),SaleSendTurnDesc='电商发货-部分货品未发'  WHERE TradeId= '" + EscapeLiteral(tradeItem.TradeId) + "'";
                sqlHelper.ExecuteNonQuery(sql);
            }
            else
            {
                throw new Exception("找不到发货信息");
            }
            #endregion

            return saleSendBillId;
        }

        /// <summary>
        /// Draws nine-digit numbers from 100000000 to 999999999 until one contains no "444" and is
        /// not already used as a VipNo.
        /// </summary>
        private string GetVipNo()
        {
            // Seeded from the low 32 bits of the current ticks, with a new Random created per
            // call.
            Random random = new Random((int)DateTime.Now.Ticks);
            while (true)
            {
                string vipNo = random.Next(100000000, 1000000000).ToString();
                //不允许出现444
                if (vipNo.Contains("444")) continue;
                // The number holds only digits, so it is concatenated into the SQL text unescaped.
                string existsSql = "SELECT COUNT(1) FROM dbo.ErpVIP A WHERE VipNo='" + vipNo + "'";
                object exists = new SQLHelper().ExecuteScalar(existsSql);
                if (DataConverter.ToInt(exists) == 0)
                    return vipNo;
            }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted literal, both in SQL text
        /// and in DataTable.Select filters; null is returned as null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
