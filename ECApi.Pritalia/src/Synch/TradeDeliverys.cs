/*
 * Pulls shipped orders from the 百胜E3 order-list service and turns each into a local bill, logging
 * every attempt in GYAPIBillDownloadLog under ModuleId "TradeDeliverys" and the order's order_sn.
 * Download builds the request from optional filter keys, keeps orders with order_status 5 and
 * passes each to CreadeDownloadBill, merging the per-order rows into one table. CreadeDownloadBill
 * skips orders already logged as done or already holding a bill. Otherwise it creates an
 * ErpNetSaleSendBill per matching ECTrade, or a GYAPIDelivery when none matches. Exceptions from
 * the creation helpers are caught there and written to the log row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ECApi.Base;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ECApi.Pritalia;
using ECApi.Pritalia.Entities.Response.OrderData;
using ECApi.Pritalia.Entities.Request.OrderData;
using ECApi.Pritalia.Utilities;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base.SqlEntity;

namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// Implements both the generic synch contract and the download-bill contract; only Download and
    /// CreadeDownloadBill do work, Upload throws.
    /// </summary>
    public class TradeDeliverys : ISynch,ICreadeDownloadBill
    {
        /// <summary>
        /// 生成下载订单
        /// </summary>
        /// <param name="billData">下载订单数据准备</param>
        /// <returns>返回SynchResult:injson:platformecode,company,warehouse,objdata {or1(order_source,orderid),list[or1]} retuninfo[orid->msg]</returns>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            //创建返回值
            DataTable RtTB = new DataTable();
            // Each result row pairs the E3 order_sn (yBillId) with the type and id of the local
            // bill it produced, so one order can yield several rows when it is split across
            // trades.
            RtTB.Columns.Add("yBillId", typeof(string)); //下载订单号
            RtTB.Columns.Add("billType", typeof(string));
            RtTB.Columns.Add("billId", typeof(string));
            //创建返回对象
            SynchResult RtObj = new SynchResult();
            // Declared outside the try so the catch block can still find the order_sn and record
            // the exception on the matching log row.
            OrderListGetItem orderItem = null; //订单处理

            try
            {
                // An in-memory object from Download takes precedence over JSON; if objData is some
                // other type the cast yields null and the request falls into the parse-failure
                // branch below.
                if (billData.objData != null)
                    orderItem = billData.objData as OrderListGetItem;
                else
                    orderItem = JsonConvert.DeserializeObject<OrderListGetItem>(billData.objJson);

                // Filling objJson from the object guarantees the log rows written below always
                // carry the order body, even when the caller passed only objData.
                if (string.IsNullOrWhiteSpace(billData.objJson))
                    billData.objJson = JsonConvert.SerializeObject(orderItem);
                //20160321检查是否下载过
                if (orderItem == null || orderItem.order_sn == null)
                {
                    // The unparseable payload is logged only when the caller supplied no
                    // ModuleCode; it is keyed by the current timestamp because there is no
                    // order_sn to use.
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        var orderLog0 = new GYAPIBillDownloadLog(); //下载单据类
                        orderLog0.ModuleId = "TradeDeliverys";
                        orderLog0.ModuleCode = DateTime.Now.ToString("yyyyMMddHHmmsss");
                        orderLog0.ModuleBody = billData.objJson; //订单内容
                        orderLog0.DownloadTime = DateTime.Now; //下载时间
                        orderLog0.PlatformType = EcPlatformType.百胜E3.ToString(); //平台类名称
                        EntityHelper.InsertByEntity(orderLog0); //数据持久化到数据库日志表
                    }

                    RtObj.IsSuccess = false;
                    RtObj.errorDesc = "数据解析失败";
                    return RtObj;
                }

                // The log row acts as the idempotency record: one row per order_sn, looked up
                // first and inserted only if absent, so repeated downloads of the same order reuse
                // it.
                var orderLog = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",new
                {
                    ModuleId = "TradeDeliverys",
                    ModuleCode = orderItem.order_sn
                });
                if (orderLog == null)
                {
                    orderLog = new GYAPIBillDownloadLog();
                    orderLog.ModuleId = "TradeDeliverys";
                    orderLog.ModuleCode = orderItem.order_sn;
                    orderLog.ModuleBody = billData.objJson;
                    orderLog.DownloadTime = DateTime.Now;
                    orderLog.PlatformType = EcPlatformType.百胜E3.ToString();
                    EntityHelper.InsertByEntity(orderLog);
                    
                    
                }

                // A log row already flagged successful ends processing early with success and code
                // = order_sn, and no BillData is attached, so callers get no rows for such orders.
                if (orderLog.IsSuccee)
                {
                    RtObj.code = orderItem.order_sn;
                    RtObj.IsSuccess = true;
                    RtObj.errorDesc = "单据已操作";
                    return RtObj;
                }

                //20170619添加加密订单处理，针对电话、地址、收货人及买家昵称
                if (!string.IsNullOrWhiteSpace(orderItem.receiver_mobile) && System.Text.RegularExpressions.Regex.Matches(orderItem.receiver_mobile, "[a-zA-Z]").Count > 0)
                {
                    orderItem.receiver_mobile = "00000000000";
                    orderItem.receiver_tel = "加密用户";
                    // An address over 100 characters in an encrypted order additionally masks the
                    // receiver and buyer names; shorter addresses keep their names.
                    if (!string.IsNullOrWhiteSpace(orderItem.receiver_address) && orderItem.receiver_address.Length > 100)
                    {//过滤分销订单特征
                        orderItem.receiver_address = "加密用户";
                        orderItem.receiver_name = "加密用户";
                        orderItem.user_name = "加密用户";
                    }
                }
                //检查是订单是网售单还是出货单
                //检查出货单
                var gyDelivery = EntityHelper.GetEntityByWhere_NoLock<GYAPIDelivery>("WHERE dcode = @dcode",new { dcode = orderItem.order_sn});
                // An existing delivery with dcode equal to order_sn means this order was already
                // turned into a delivery, so the log is marked successful and that delivery is
                // reported back.
                if (gyDelivery != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = true,
                        BillType = "GYAPIDelivery",
                        BillSummary = "电商出货单",
                        BillId = gyDelivery.dcode,
                        ExceptionMsg = ""
                    },"WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys",ModuleCode = orderItem.order_sn });
                         

                    RtObj.IsSuccess = true;
                    RtObj.errorDesc = "单据已生成，请检查数据";
                    RtTB.Rows.Add(new object[] { orderItem.order_sn, "GYAPIDelivery", orderItem.order_sn });
                    RtObj.AddDatas(new { BillData = RtTB });
                    return RtObj;
                }
                //检查网售单
                var netSaleSendBill = EntityHelper.GetListByWhere_NoLock<ErpNetSaleSendBill>("WHERE ManualNo = @dcode AND [Status] IN ('WAIT_SELLER_SEND_GOODS','WAIT_BUYER_CONFIRM_GOODS','TRADE_FINISHED','Part_WAIT_BUYER_PAY','Part_Return_GOODS','Part_WAIT_BUYER_CONFIRM_GOODS')",new { dcode = orderItem.order_sn});
                // Sale bills in these awaiting, shipped, finished or partial states count as
                // already generated.
                if(netSaleSendBill != null && netSaleSendBill.Count>0)
                {
                    // All matching sale send bill ids are joined with commas so the single BillId
                    // column of the log row can reference every split bill.
                    string saleSendBillIds = netSaleSendBill.Comrade_Join("SaleSendBillId", ",", true);
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = true,
                        BillType = "ErpNetSaleSendBill",
                        BillSummary = "网售发货单",
                        BillId = saleSendBillIds
                    },"WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys",ModuleCode = orderItem.order_sn });
                    

                    RtObj.IsSuccess = true;
                    RtObj.errorDesc = "单据已生成，请检查数据";
                    RtObj.AddDatas(new { BillData = RtTB });
                    return RtObj;
                }

                //创建网售单 根据电商所有单据信息，业务有单则修改，无单则创建类
                int iCreated = 0;//是否创建标识
                // First tries a trade whose ManualNo equals the E3 order number; only if none
                // exists are the comma-separated platform numbers in deal_code tried one by one as
                // trade ids.
                var trade = EntityHelper.GetEntityByWhere_NoLock<ECTrade>("WHERE ManualNo = @ManualNo",new { ManualNo = orderItem.order_sn});
                if (trade != null)
                {
                    string saleSendBillId = CreateNetSaleSendBill(orderItem, trade);
                    iCreated = 1;
                    RtTB.Rows.Add(new object[] { orderItem.order_sn, "ErpNetSaleSendBill", saleSendBillId });
                }
                else//or1 新平台不处理分销单
                {
                    // A null deal_code makes Split throw NullReferenceException, which lands in
                    // the catch block and is recorded on the log row.
                    string deal_code = orderItem.deal_code;
                    List<String> Tids = deal_code.Split(',').ToList<string>();
                    // The trade ids are walked from last to first and the position i is passed as
                    // billIndex; e.g. deal_code "A,B" handles B with billIndex 1, then A with
                    // billIndex 0, so only the first id gets the fallback matching inside
                    // CreateNetSaleSendBill.
                    for(var i=Tids.Count-1;i>=0;i--)//20170330更新为服务端拆单，客户端按相反序号进行拆单
                    {
                        trade = EntityHelper.GetEntityById<ECTrade>(Tids[i]);
                        if (trade != null)
                        {
                            string saleSendBillId = CreateNetSaleSendBill(orderItem, trade, i);
                            iCreated = 1;
                            RtTB.Rows.Add(new object[] { orderItem.order_sn, "ErpNetSaleSendBill", saleSendBillId });
                        }
                    }
                }

                // iCreated stays 0 only when neither the ManualNo lookup nor any deal_code id
                // found a trade; the order then becomes a stand-alone delivery.
                if (iCreated == 0)//都没有单据则创建出货单
                {
                    string deliveryId = CreateGyApiDelivery(orderItem);
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = false,
                        BillType = "GYAPIDelivery",
                        BillSummary = "电商出货单",
                        BillId = deliveryId,
                        ExceptionMsg = "单据已生成，未审结"
                    },"WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys",ModuleCode = orderItem.order_sn });
                    RtObj.IsSuccess = true;
                    RtObj.errorDesc = "单据已生成";
                    RtObj.code = deliveryId;
                    RtTB.Rows.Add(new object[] { orderItem.order_sn,"GYAPIDelivery",deliveryId});
                }
                else
                {
                    // Combines the billId column of every row added above, e.g. two split bills
                    // give "id1,id2" for the log.
                    string saleSendBillId = RtTB.Comrade_Join("billId", ",");
                    if (iCreated == 1)
                        EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                        {
                            IsSuccee = false,
                            BillType = "ErpNetSaleSendBill",
                            BillSummary = "网售发货单",
                            BillId = saleSendBillId,
                            ExceptionMsg = "单据已生成，未审结"
                        },"WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys",ModuleCode = orderItem.order_sn });
                   
                }

                RtObj.IsSuccess = true;
                RtObj.errorDesc = "操作成功";
                RtObj.AddDatas(new { BillData = RtTB });
                return RtObj;
            }
            catch (Exception ex)
            {
                // Any exception, including a missing SKU or send unit from the helpers, is
                // reported as a failed result carrying the exception text.
                RtObj.IsSuccess = false;
                RtObj.errorDesc = ex.Message;
                // Without a parsed order there is no order_sn to key on, so no log row is updated.
                if (orderItem != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = false,
                        ExceptionMsg = ex.Message
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys", ModuleCode = orderItem.order_sn });

                }
                return RtObj;
            }
        }

        /// <summary>
        /// 外部下载百胜E3出货单
        /// </summary>
        /// <param name="synchDownload">下载信息</param>
        /// <returns></returns>
        public SynchResult Download(SynchDownload synchDownload)
        {
            //创建返回值
            DataTable RtTB = new DataTable();
            // Same three-column shape as CreadeDownloadBill's table, so its rows can be copied
            // across field by field.
            RtTB.Columns.Add("yBillId", typeof(string)); //下载订单号
            RtTB.Columns.Add("billType", typeof(string));
            RtTB.Columns.Add("billId", typeof(string));

            OrderListGetRequest getRequest = new OrderListGetRequest();
            // Paging and branch come straight from the caller; the date range, order number and
            // shop code filters are added only when their keys are present.
            getRequest.BranchId = synchDownload.BranchId;
            getRequest.pageNo = synchDownload.PageIndex;
            getRequest.pageSize = synchDownload.PageSize;
            getRequest.not_decrypt = 1;
            if (synchDownload.ContainsKey("BeginModifiedTime"))
                getRequest.startModified = synchDownload.GetWhereItem_Date("BeginModifiedTime");
            if (synchDownload.ContainsKey("EndModifiedTime"))
                getRequest.endModified = synchDownload.GetWhereItem_Date("EndModifiedTime");
            if (synchDownload.ContainsKey("BillId"))
                getRequest.orderSn = synchDownload.GetWhereItem_String("BillId");
            if (synchDownload.ContainsKey("CustomerCode"))
                getRequest.sd_code = synchDownload.GetWhereItem_String("CustomerCode");
            // On a failed request the service result is returned untouched, with no endpage or
            // BillData added.
            SynchResult result = RequestUtility.PostGetJson(getRequest);
            if (result.IsSuccess)
            {
                OrderListGetResponse response = result.GetData<OrderListGetResponse>();
                bool endPage = true;
                if (response.page.pageNo * response.page.pageSize > response.page.totalResult)
                    endPage = false;
                foreach (OrderListGetItem order in response.orderListGets)
                {
                    // Only orders with status 5 are converted; all others on the page are ignored
                    // and produce no result row.
                    if (order.order_status == 5)
                    {
                        DBillData billData = new DBillData();
                        billData.BranchId = synchDownload.BranchId;
                        billData.objData = order;
                        // Each order is processed independently; a failure on one order does not
                        // stop the loop over the rest of the page.
                        SynchResult billResult = CreadeDownloadBill(billData);
                        if (billResult.IsSuccess)
                        {
                            DataTable tbBillData = billResult.GetData<DataTable>("BillData");
                            // The null check covers the already-processed and parse-failure paths,
                            // which return without attaching BillData.
                            if (tbBillData != null && tbBillData.Rows.Count > 0)
                            {
                                foreach (DataRow row in tbBillData.Rows)
                                {
                                    RtTB.Rows.Add(new object[] { row["yBillId"], row["billType"], row["billId"] });
                                }
                            }
                        }
                        else
                        {
                            // Failures are reported in the same table: billType "ErrorBill" and
                            // the error text placed in the billId column.
                            RtTB.Rows.Add(new object[] { order.order_sn, "ErrorBill", billResult.errorDesc });
                        }
                    }
                }
                // The per-page flag and the merged rows are added to the service result itself, so
                // the caller sees the raw response data alongside them.
                result.AddDatas(new { endpage = endPage, BillData = RtTB });
            }
            return result;
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            // This type only downloads; any upload call throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 生成百胜E3出货单
        /// </summary>
        /// <param name="orderItem"></param>
        /// <returns></returns>
        private string CreateGyApiDelivery(OrderListGetItem orderItem)
        {
            // The delivery copies header data straight from the E3 order: dcode is the E3 order
            // number and platform_code holds the comma-separated platform numbers from deal_code.
            GYAPIDelivery delivery = new GYAPIDelivery();
            delivery.create_date = orderItem.add_time;
            // Modify date and pay time are set only when E3 supplied them; otherwise the entity
            // keeps its own defaults.
            if (orderItem.shipping_time_fh.HasValue)
                delivery.modify_date = orderItem.shipping_time_fh.Value;
            if (orderItem.pay_time.HasValue)
                delivery.pay_time = orderItem.pay_time.Value;
            delivery.dcode = orderItem.order_sn;
            delivery.platform_code = orderItem.deal_code; //平台单号
            delivery.express_code = orderItem.shipping_code;
            delivery.express_no = orderItem.shipping_sn;
            delivery.post_fee = DataConverter.ToDecimal(orderItem.shipping_fee);
            delivery.shop_code = orderItem.sd_code; //电商平台店铺
            // Both flags start false on creation; nothing in this class sets them to true.
            delivery.IsReceivable = false;
            delivery.IsStock = false;
            delivery.warehouse_code = orderItem.fhck;
            delivery.receiver_address = orderItem.receiver_address;
            delivery.receiver_name = orderItem.receiver_name;
            delivery.receiver_mobile = orderItem.receiver_mobile;
            delivery.receiver_phone = orderItem.receiver_tel;           
            delivery.tag_name = orderItem.lylx.ToString();
            delivery.PlatformType = "百胜E3";

           

            List<GYAPITradeDeliveryDetail> deliveryDetails = new List<GYAPITradeDeliveryDetail>();

            // One delivery detail is produced per E3 detail line, every one tagged with the same
            // dcode, platform numbers, warehouse and ship time as the header.
            foreach (OrderListGetItemDetail orderItemDetail in orderItem.orderDetailGets)
            {
                GYAPITradeDeliveryDetail deliveryDetail = new GYAPITradeDeliveryDetail();
                deliveryDetail.dCode = delivery.dcode;
                deliveryDetail.code = orderItem.deal_code;
                deliveryDetail.sku_code = orderItemDetail.sku;
                deliveryDetail.item_code = orderItemDetail.goods_sn;
                deliveryDetail.warehouse_code = orderItem.fhck;
                deliveryDetail.deliverytime = orderItem.shipping_time_fh;
                deliveryDetail.qty = DataConverter.ToInt(orderItemDetail.goods_number);
                deliveryDetail.price = DataConverter.ToDecimal(orderItemDetail.goods_price);
                // discount_fee stores the per-line allocated amount from E3, while amount is
                // computed separately from quantity and unit price.
                deliveryDetail.discount_fee = DataConverter.ToDecimal(orderItemDetail.share_price); //子订单分摊后应付金额
                deliveryDetail.item_sku_id = orderItemDetail.barcode;
                // Line amount ignores the allocation, e.g. qty 3 at price 20 gives amount 60
                // regardless of share_price.
                deliveryDetail.amount = deliveryDetail.qty * deliveryDetail.price;
                deliveryDetails.Add(deliveryDetail);
            }
            delivery.Details = deliveryDetails;

            // Header and the Details list are persisted in one insert call.
            EntityHelper.InsertByEntity(delivery, true);

            // Marks the log row successful here; CreadeDownloadBill then overwrites it with
            // IsSuccee false and the pending note after this method returns.
            EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
            {
                IsSuccee = true,
                BillType = "GYAPIDelivery",
                BillSummary = "电商出货单",
                BillId = delivery.dcode,
                ExceptionMsg = ""
            },"WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeDeliverys",ModuleCode = orderItem.order_sn });
            // Returns order_sn, which is the same value as the new delivery's dcode.
            return orderItem.order_sn;
        }

        /// <summary>
        /// 生成网售发货单
        /// </summary>
        /// <param name="orderItem"></param>
        /// <param name="tradeItem"></param>
        private string CreateNetSaleSendBill(OrderListGetItem orderItem, ECTrade tradeItem,int billIndex = 0)
        {
            //发货单位处理 发货为“百胜仓库”、“分销商Code”、“供应商Code”，必须进行时时转换为ErpBillId，否则不进行处理
            int sendType = 0;
            // Resolved before anything else so an unknown warehouse code throws before a bill
            // number is allocated.
            string sendUnit = GetSendUnit(orderItem,out sendType);

            List<OrderListGetItemDetail> deliveryDetailList = orderItem.orderDetailGets;
            // All SKUs of the order are resolved to goods, color, size and spec ids with a single
            // lookup instead of one per line.
            string deliveryDetailSkus = deliveryDetailList.Comrade_Join("sku", ",", true);
            DataTable goodsInfo = ECApiUtils.GetGoodsInfoBySkus(deliveryDetailSkus);
            //获取单子明细
            var tradeDetailList = EntityHelper.GetListByWhere_NoLock<ECTradeDetail>("WHERE TradeId = @TradeId",new { TradeId = tradeItem.TradeId});//20180726 发送货单不为负，此时仓库维护的可能是负数

            // A new bill number is drawn per call from the shared number generator for the trade's
            // branch, so each split bill gets its own id.
            string saleSendBillId = SingletonUtils.GetInstance().GetNo("ErpNetSaleSendBill", tradeItem.BranchId);
            ErpNetSaleSendBill netSaleSendBill = new ErpNetSaleSendBill();
            netSaleSendBill.SaleSendBillId = saleSendBillId;
            netSaleSendBill.ManualNo = orderItem.order_sn; //电商单号
            netSaleSendBill.LogisticsID = orderItem.shipping_code; //物流名称Id 为null时在保存后重计算   邮费估算
            netSaleSendBill.ExpressNo = orderItem.shipping_sn; //物流单号
            netSaleSendBill.Weight = DataConverter.ToDecimal(orderItem.weigh); //重量为空时重新计算 重量估算
            netSaleSendBill.PostFee = DataConverter.ToDecimal(orderItem.shipping_fee); //邮费为空时在重新计算
            netSaleSendBill.TradeId = tradeItem.TradeId;
            // sendType decides which of the three sender columns gets the resolved id; the other
            // two are left unset.
            if (sendType == 1)
                netSaleSendBill.SendCustomerId = sendUnit;
            else if (sendType == 2)
                netSaleSendBill.SendSupplyId = sendUnit;
            else
                netSaleSendBill.SendWarehouseId = sendUnit;
            // The E3 ship time is preferred as the bill date, falling back to the trade time when
            // E3 sent none.
            if (orderItem.shipping_time_fh.HasValue)
                netSaleSendBill.SaleSendBillDate = orderItem.shipping_time_fh.Value;
            else
                netSaleSendBill.SaleSendBillDate = tradeItem.TradeTime;
            netSaleSendBill.SendTime = tradeItem.SendTime; //发货申请时间为电商的分销单的的下单时间
            netSaleSendBill.CustomerId = tradeItem.CustomerId;
            netSaleSendBill.ReceiverName = tradeItem.ReceiverName;
            netSaleSendBill.ReceiverState = tradeItem.ReceiverState;
            netSaleSendBill.ReceiverCity = tradeItem.ReceiverCity;
            netSaleSendBill.ReceiverDistrict = tradeItem.ReceiverDistrict;
            netSaleSendBill.ReceiverWay = tradeItem.ReceiverWay;
            netSaleSendBill.ReceiverPhone = tradeItem.ReceiverPhone;
            netSaleSendBill.BuyerRemark = tradeItem.BuyerRemark;
            netSaleSendBill.Address = tradeItem.Address;
            // New bills always start in WAIT_SELLER_SEND_GOODS, one of the states
            // CreadeDownloadBill treats as already generated on a later run.
            netSaleSendBill.Status = "WAIT_SELLER_SEND_GOODS";
            netSaleSendBill.Remark = DataConverter.ToString(tradeItem.BuyerRemark);
            netSaleSendBill.TradeFrom = "电商-已发货";
            netSaleSendBill.BranchId = tradeItem.BranchId;
            netSaleSendBill.BuyerRemark = tradeItem.BuyerRemark;
            netSaleSendBill.VIPNo = tradeItem.VIPNo;
            netSaleSendBill.CreateTime = DateTime.Now;
            netSaleSendBill.CreateUserName = "E3下载";
            netSaleSendBill.UpdateTime = DateTime.Now;
            netSaleSendBill.UpdateUserName = "E3下载";

            List<ErpNetSaleSendBillDetail> netSaleSendBillDetails = new List<ErpNetSaleSendBillDetail>();
            foreach (OrderListGetItemDetail deliveryDetailItem in deliveryDetailList) //遍历处理出货单明细
            {
                // Single quotes in the SKU are doubled so the value stays a valid string literal
                // in the DataTable filter expression.
                DataRow[] findRows = goodsInfo.Select("GYSku_code = '" + (deliveryDetailItem.sku ?? "").Replace("'", "''") + "'");
                // A SKU with no matching goods aborts the whole bill; the exception message
                // reaches the log row via CreadeDownloadBill.
                if (findRows == null || findRows.Length == 0)
                    throw new Exception("找不到SKU" + deliveryDetailItem.sku + "对应商品信息");
                DataRow goodsRow = findRows[0];
                long GoodsId = DataConverter.ToLong(goodsRow["GoodsId"], 0L);
                long ColorId = DataConverter.ToLong(goodsRow["ColorId"], 0L);
                long SizeId = DataConverter.ToLong(goodsRow["SizeId"], 0L);
                long SpecId = DataConverter.ToLong(goodsRow["SpecId"], 0L);
                int Quatity = DataConverter.ToInt(deliveryDetailItem.goods_number);

                // Matches trade lines on the exact goods, color, size and spec and skips lines
                // already used up; tradeDetailList is loaded once per call, so quantities consumed
                // by earlier E3 lines stay consumed for later ones.
                var tradeDetailItems = tradeDetailList.FindAll(p => p.GoodsId == GoodsId && p.ColorId == ColorId && p.SizeId == SizeId && p.SpecId == SpecId && p.Quantity > 0); //Quantity标识
                // For a split bill (billIndex above 0) only exact matches are used, so an E3 line
                // with no exact match in that trade adds nothing to that bill.
                if (billIndex > 0 || (tradeDetailItems != null && tradeDetailItems.Count > 0)) //20170330添加，不为零时进行拆单处理
                {
                    foreach (var tradeDetailItem in tradeDetailItems)
                    {
                        //克隆明细
                        string oldJson = JsonConvert.SerializeObject(tradeDetailItem);
                        ErpNetSaleSendBillDetail newDetail = JsonConvert.DeserializeObject<ErpNetSaleSendBillDetail>(oldJson);
                        newDetail.SaleSendBillId = netSaleSendBill.SaleSendBillId;
                        // Shipped quantity is drawn from the matching trade lines in order, e.g. 5
                        // shipped against lines of 3 and 4: the first gives 3 (Quatity left 2),
                        // the second gives 2 and keeps 2 for later lines, and any further line
                        // gets 0 and is skipped.
                        if (Quatity < tradeDetailItem.Quantity)
                        {
                            tradeDetailItem.Quantity -= Quatity;
                            newDetail.Quantity = Quatity;
                            Quatity = 0;
                        }
                        else
                        {
                            // When the shipped amount covers the whole trade line, the cloned
                            // detail keeps that line's full quantity.
                            Quatity -= tradeDetailItem.Quantity;
                            tradeDetailItem.Quantity = 0;
                        }
                        if (newDetail.Quantity > 0)
                            netSaleSendBillDetails.Add(newDetail);
                    }
                }
                else if (billIndex == 0)
                {//这里处理GoodsId为同款多商品的情况 
                    // Only for the first or unsplit trade, a line with no exact match falls back
                    // to any trade line of the same goods and takes its prices and other fields.
                    tradeDetailItems = tradeDetailList.FindAll(p => p.GoodsId == GoodsId);

                    ErpNetSaleSendBillDetail netDetail = new ErpNetSaleSendBillDetail();
                    if (tradeDetailItems!=null && tradeDetailItems.Count > 0)
                    {
                        //克隆明细
                        string oldJson = JsonConvert.SerializeObject(tradeDetailItems[0]);
                        //克隆单据明细
                        netDetail = JsonConvert.DeserializeObject<ErpNetSaleSendBillDetail>(oldJson);
                        // The clone keeps the trade line's other fields but its variant ids and
                        // quantity come from the E3 line and SKU lookup.
                        netDetail.GoodsId = GoodsId;
                        netDetail.ColorId = ColorId;
                        netDetail.SizeId = SizeId;
                        netDetail.SpecId = SpecId;
                        netDetail.Quantity = Quatity;
                    }
                    else
                    {
                        // When the trade has no line for these goods at all, the detail is built
                        // from the goods lookup row instead, so an item absent from the trade
                        // still appears on the bill.
                        netDetail = goodsRow.Comrade_ToObject<ErpNetSaleSendBillDetail>();//线上有赠品，生成赠品的商品可以为线上没有过订单的商品，此时生成一定数量的单据明细
                    }
                    netDetail.SaleSendBillId = netSaleSendBill.SaleSendBillId;
                    netDetail.Quantity = Quatity;
                    // Zero or negative quantities are dropped from both the matched and fallback
                    // paths.
                    if (netDetail.Quantity > 0)
                        netSaleSendBillDetails.Add(netDetail);
                    //添加明细
                }
            }
            netSaleSendBill.Details = netSaleSendBillDetails;

            // Header and all collected details are saved together; a bill with an empty Details
            // list is still inserted.
            EntityHelper.InsertByEntity(netSaleSendBill, true);
           
            return saleSendBillId;
        }

        /// <summary>
        /// 获取发货方编码
        /// </summary>
        /// <param name="orderItem">百胜出货单</param>
        /// <param name="sendType">1=》线下分销商 2=》供应商 0=》仓库</param>
        /// <returns></returns>
        private string GetSendUnit(OrderListGetItem orderItem,out int sendType)
        {
            string result = "";
            sendType = 0;
            GYAPIWarehouse warehouse = null;
            GYAPICustomer customer = null;
            // The shipping warehouse code fhck is checked against suppliers first, then
            // warehouses, then offline distributors; the first table with a matching GyCode wins.
            GYAPISupply supply = EntityHelper.GetEntityByField<GYAPISupply>("GyCode", orderItem.fhck);//供应商
            if (supply != null)
            {
                result = supply.SupplyId;
                sendType = 2;
            }
            else
            {
                warehouse = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", orderItem.fhck);//仓库
                if (warehouse != null)
                {
                    result = warehouse.WarehouseId;
                    sendType = 0;
                }
                else
                {
                    customer = EntityHelper.GetEntityByField<GYAPICustomer>("GyCode", orderItem.fhck);//线下分销商
                    if (customer != null)
                    {
                        result = customer.CustomerId;
                        sendType = 1;
                    }
                    else
                    {
                        // A code found in none of the three tables throws, which aborts creation
                        // of the sale send bill for this order.
                        throw new Exception("找不到对应的发货单位：" + orderItem.fhck);
                    }
                }
            }
            return result;
        }
    }
}
