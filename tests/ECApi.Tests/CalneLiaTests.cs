// 009 CalneLia: the Guanyi uploads through the host's upload command against the stand-in platform.
using System;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ECApi.Tests
{
    /// <summary>
    /// Each test seeds rows and points branch 1's Guanyi settings at a new FakePlatform, which
    /// answers the posted requests with the given replies in order. It then runs the upload command
    /// and checks the JSON bodies the platform recorded and the rows written back.
    /// </summary>
    public class CalneLiaTests
    {
        /// <summary>
        /// A bare success reply, used where the returned code does not matter. Its code GY1 shows
        /// up as the upload's code.
        /// </summary>
        const string Ok = "{\"success\":true,\"code\":\"GY1\"}";

        // Goods G1 (plain) and Q1 (提货券) and the customer, supplier and warehouse mapped for 管易.
        const string Mapping = @"INSERT INTO ErpGoods(GoodsId,GoodsNo,GoodsType,IsOnlineGoods) VALUES(1,'G1','普通',1),(2,'Q1','提货券',1);
            INSERT INTO View_GYAPIBarCode(GoodsId,ColorId,SizeId,SpecId,GYItem_code,GYSku_code,GYBarcode,BarCode,PlatformType) VALUES(1,1,1,1,'I1','S1','GB1','BC1','管易'),(2,1,1,1,'I2','S2','GB2','BC2','管易');
            INSERT INTO GYAPICustomer(GYCode,CustomerId,PlatformType) VALUES('SHOP1','C1','管易');
            INSERT INTO GYAPISupply(GYCode,SupplyId,PlatformType) VALUES('SUP1','P1','管易');
            INSERT INTO GYAPIWarehouse(GYCode,WarehouseId,PlatformType,BranchId) VALUES('GW1','W1','管易',1);";

        // Trade T1: 2 x G1 at 80 in sale scene SC1, 1 x voucher Q1 at 50, paid 210 by WeChat.
        const string Trade = @"INSERT INTO ECTrade(TradeId,BranchId,CustomerId,TradeFrom,VIPNo,Status,TradeTime,PayTime,ReceiverName,ReceiverPhone,ReceiverState,ReceiverCity,ReceiverDistrict,Address)
                VALUES('T1',1,'C1','管易','V1','WAIT_SELLER_SEND_GOODS','2026-01-02 10:00:00','2026-01-02 10:05:00','张三','138','广东省','广州市','天河区','路1号');
            INSERT INTO ECTradeDetail(TradeId,GoodsId,ColorId,SizeId,SpecId,UnitPrice,DiscountPrice,Quantity,SaleSceneId,xxCode) VALUES('T1',1,1,1,1,100,80,2,'SC1','SO1'),('T1',2,1,1,1,50,50,1,'','SO2');
            INSERT INTO ECTradePay(TradeID,PaymentID,PayMoney) VALUES('T1','WeixinPay',210);";

        // Return R1 of T1 (Type 2: goods and money): 1 x G1.
        const string Return = Trade + @"INSERT INTO ECReturn(ReturnId,TradeId,ReturnTime,Type,ReturnAmount,Remark,ReceiverAddress) VALUES('R1','T1','2026-01-05 10:00:00',2,80,'rm','路1号');
            INSERT INTO ECReturnDetail(ReturnId,GoodsId,ColorId,SizeId,SpecId,UnitPrice,DiscountPrice,Quantity) VALUES('R1',1,1,1,1,100,80,1);";

        /// <summary>
        /// Marks T1 as successfully uploaded under TradeOrders for 管易. The ECReturn tests depend on
        /// this row: without it the return is skipped before any call.
        /// </summary>
        const string Uploaded = "INSERT INTO GYAPIBillLog(ModuleId,ItemNo,IsSuccee,PlatformType) VALUES('TradeOrders','T1',1,'管易');";

        // Net sale send bill S1 of T1 (3 x G1 at 80, sent from W1 by SF E123) and the customer's Guanyi member data.
        const string SendBill = @"INSERT INTO ECTrade(TradeId,TradeFrom) VALUES('T1','管易');
            INSERT INTO ErpNetSaleSendBill(SaleSendBillId,SaleSendBillDate,TradeId,VIPNo,CustomerId,SendWarehouseId,BranchId) VALUES('S1','2026-01-03 09:00:00','T1','V1','C1','W1',1);
            INSERT INTO ErpNetSaleSendBillDetail(SaleSendBillId,GoodsId,ColorId,SizeId,SpecId,DiscountPrice,Quantity) VALUES('S1',1,1,1,1,80,3);
            INSERT INTO ErpNetSaleSendBillYfDetail(SaleSendBillId,LogisticsID,ExpressNo,GoodsId,ColorId,SizeId,SpecId,Quantity,SendDate) VALUES('S1','SF','E123',1,1,1,1,3,'2026-01-04 08:00:00');
            " + Vip;

        /// <summary>
        /// Customer C1's Guanyi member code GV1 and express code YTO. SendBill includes it, which
        /// is where the expected express_code YTO comes from.
        /// </summary>
        const string Vip = "INSERT INTO GYAPICustomerVip(CustomerId,PlatformType,GYVipCode,GYExpress_code) VALUES('C1','管易','GV1','YTO');";

        // One bill of each warehouse kind, each of G1 at 60: delivery D1 x3, purchase PO1 x4, receipt notice RN1 x5,
        // receipt RC1 x6, purchase return PR1 x2, outbound OB1 x8, stock adjust SA1 x-2, stock taking ST1 x9, stock of W1 x10.
        const string Bills = @"INSERT INTO ErpDelivery(DeliveryID,WarehouseId,CustomerId,BranchId) VALUES('D1','W1','C1',1);
            INSERT INTO ErpDeliveryGoods(DeliveryGoodsID,DeliveryID,GoodsId) VALUES('g','D1',1); INSERT INTO ErpDeliveryGoodsDetail(DeliveryGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES('g',1,1,1,3);
            INSERT INTO ErpPurchase(PurchaseID,SupplyId,PurchaseDate,BranchId,ReceiptWareId) VALUES('PO1','P1','2026-01-07',1,'W1');
            INSERT INTO ErpPurchaseGoods(PurchaseGoodsID,PurchaseID,GoodsId,Price) VALUES('g','PO1',1,60); INSERT INTO ErpPurchaseGoodsDetail(PurchaseGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES('g',1,1,1,4);
            INSERT INTO ErpReceiptNotice(ReceiptNoticeId,ReceiptNoticeDate,WarehouseId,SupplyId,BranchId) VALUES('RN1','2026-01-08','W1','P1',1);
            INSERT INTO ErpReceiptNoticeGoods(ReceiptNoticeGoodsId,ReceiptNoticeId,GoodsId,Price) VALUES('g','RN1',1,60); INSERT INTO ErpReceiptNoticeGoodsDetail(ReceiptNoticeGoodsId,ColorId,SizeId,SpecId,Quantity) VALUES('g',1,1,1,5);
            INSERT INTO ErpReceipt(ReceiptId,WarehouseId,ReceiptDate,SupplyId,CustomerId,BranchId) VALUES('RC1','W1','2026-01-09','P1','C1',1);
            INSERT INTO ErpReceiptGoods(ReceiptGoodsId,ReceiptId,GoodsId,Price) VALUES('g','RC1',1,60); INSERT INTO ErpReceiptGoodsDetail(ReceiptGoodsId,ColorId,SizeId,SpecId,Quantity) VALUES('g',1,1,1,6);
            INSERT INTO ErpPurchaseReturn(PurchaseReturnId,WarehouseId,SupplyId,BranchId) VALUES('PR1','W1','P1',1);
            INSERT INTO ErpPurchaseReturnGoods(PurchaseReturnGoodsId,PurchaseReturnId,GoodsId,Price) VALUES('g','PR1',1,60); INSERT INTO ErpPurchaseReturnGoodsDetail(PurchaseReturnGoodsId,ColorId,SizeId,SpecId,Quantity) VALUES('g',1,1,1,2);
            INSERT INTO ErpOutbound(OutboundId,WarehouseId,BranchId) VALUES('OB1','W1',1);
            INSERT INTO ErpOutboundGoods(OutboundGoodsId,OutboundId,GoodsId) VALUES('g','OB1',1); INSERT INTO ErpOutboundGoodsDetail(OutboundGoodsId,ColorId,SizeId,SpecId,Quantity) VALUES('g',1,1,1,8);
            INSERT INTO ErpStockAdjust(StockAdjustID,WarehouseId,BranchId) VALUES('SA1','W1',1);
            INSERT INTO ErpStockAdjustGoods(StockAdjustGoodsID,StockAdjustID,GoodsId) VALUES('g','SA1',1); INSERT INTO ErpStockAdjustGoodsDetail(StockAdjustGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES('g',1,1,1,-2);
            INSERT INTO ErpStockTaking(StockTakingID,WarehouseId,BranchId) VALUES('ST1','W1',1);
            INSERT INTO ErpStockTakingGoods(StockTakingGoodsID,StockTakingID,GoodsId) VALUES('g','ST1',1); INSERT INTO ErpStockTakingGoodsDetail(StockTakingGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES('g',1,1,1,9);
            INSERT INTO ErpWarehouseStock(StockId,WarehouseId,GoodsId) VALUES('s','W1',1); INSERT INTO ErpWarehouseStockDetail(StockId,ColorId,SizeId,SpecId,Quantity) VALUES('s',1,1,1,10);";

        /// <summary>A fresh database with the mapping, branch 1's Guanyi settings pointing at a new fake platform, and the given rows.</summary>
        static FakePlatform Seed(string rows, params string[] replies)
        {
            TestKit.NewDb();
            var platform = new FakePlatform(replies);
            // AK, SEC and SK become the credentials for branch 1. AK is what the tests later find
            // as appkey in the posted bodies.
            TestKit.Exec(Mapping + rows + "INSERT INTO GYAPISetting(BranchId,PlatformType,ApiUrl,Appkey,Secret,Sessionkey) VALUES(1,'管易','" + platform.Url + "/rest/erp_open','AK','SEC','SK');");
            return platform;
        }

        /// <summary>
        /// Every upload runs for branch 1, the only branch with settings.
        /// </summary>
        static JObject Upload(string module, string billId) => TestKit.Run("upload", "CalneLia", module, billId, "BranchId=1");

        /// <summary>
        /// The platform records requests in the order they arrive, so i counts calls across all
        /// uploads made in one test.
        /// </summary>
        static JObject Body(FakePlatform platform, int i) => JObject.Parse((string)platform.Requests[i]["body"]);

        static object Scalar(string sql) => TestKit.Query(sql).Rows[0][0];

        [Fact]
        public void TradeOrdersSendsTheSalesOrderAndTheVoucherChargeOrderAndWritesTheCodesBack()
        {
            // Scene SC1 is a paper-coupon scene with an empty warehouse code, so the sales order
            // takes the branch option PAPERW. The voucher Q1 goes separately as a completed charge
            // order with platform code T1XN and warehouse CHW. The replies SO7 and SO8 are
            // returned joined as "SO7,SO8".
            using var p = Seed(Trade + "INSERT INTO ErpSaleScene(SaleSceneId,IsPaperCoupon,gyWareCode) VALUES('SC1',1,'');INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES(1,'纸质券订单-仓库code','PAPERW'),(1,'费用订单-仓库code','CHW');",
                "{\"success\":true,\"code\":\"SO7\"}", "{\"success\":true,\"code\":\"SO8\"}");
            var r = Upload("TradeOrders", "T1");
            Assert.True((bool)r["IsSuccess"]);
            Assert.Equal("SO7,SO8", (string)r["code"]);
            JObject sales = Body(p, 0), charge = Body(p, 1);
            Assert.Equal("gy.erp.trade.add", (string)sales["method"]);
            Assert.Equal("PAPERW", (string)sales["warehouse_code"]);
            Assert.Equal("T100001", (string)sales["details"].Single()["oid"]);
            // The sales order carries only the G1 line, so its payment is 2 × 80 = 160, not the
            // 210 paid in total.
            Assert.Equal(160m, (decimal)sales["payments"][0]["payment"]);
            Assert.Equal("gy.erp.trade.addCompleted", (string)charge["method"]);
            Assert.Equal("T1XN", (string)charge["platform_code"]);
            Assert.Equal("CHW", (string)charge["warehouse_code"]);
            // Each returned code is written to the xxCode of the matching line: SO7 to goods 1 and
            // SO8 to the voucher. The trade moves to SELLER_HAS_PROCESSED, and both calls are
            // logged as successes.
            Assert.Equal("SO7,SO8", string.Join(",", TestKit.Query("SELECT xxCode FROM ECTradeDetail ORDER BY GoodsId").Rows.Cast<System.Data.DataRow>().Select(d => d[0])));
            Assert.Equal("SELLER_HAS_PROCESSED", Scalar("SELECT Status FROM ECTrade"));
            Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM GYAPILog WHERE BillId='T1' AND IsSuccee=1")));
        }

        /// <summary>
        /// The second reply always refuses the charge order, so the upload fails in both cases. The
        /// trade status moves only when the sales order itself was accepted.
        /// </summary>
        [Theory]
        [InlineData("{\"success\":false,\"errorDesc\":\"店铺不存在\"}", "WAIT_SELLER_SEND_GOODS")]
        [InlineData("{\"success\":true,\"code\":\"SO7\"}", "SELLER_HAS_PROCESSED")]
        public void TradeOrdersFailsOnARefusedOrderAndMovesOnlyAnAcceptedTrade(string sales, string status)
        {
            using var p = Seed(Trade, sales, "{\"success\":false,\"errorDesc\":\"费用单失败\"}");
            Assert.False((bool)Upload("TradeOrders", "T1")["IsSuccess"]);
            Assert.Equal(status, Scalar("SELECT Status FROM ECTrade"));
        }

        [Fact]
        public void TradeOrdersTakesThePaperSceneOwnWarehouseAndNoneForOtherScenes()
        {
            // Four replies cover two uploads of two calls each. A paper scene's own warehouse SCW
            // wins over the options. Once the scene is no longer a paper scene, the second
            // upload's sales order, request 2, carries no warehouse_code.
            using var p = Seed(Trade + "INSERT INTO ErpSaleScene(SaleSceneId,IsPaperCoupon,gyWareCode) VALUES('SC1',1,'SCW');", Ok, Ok, Ok, Ok);
            Upload("TradeOrders", "T1");
            Assert.Equal("SCW", (string)Body(p, 0)["warehouse_code"]);
            TestKit.Exec("UPDATE ErpSaleScene SET IsPaperCoupon=0");
            Upload("TradeOrders", "T1");
            Assert.Null(Body(p, 2)["warehouse_code"]);
        }

        [Fact]
        public void TradeOrdersSendConfirmsTheShipmentWithTheBranchCredentials()
        {
            // The trade code T1 comes from the send bill, and mail_no E123 from its shipping
            // detail. The second state entry's operator date is the detail's SendDate.
            using var p = Seed(SendBill, Ok);
            var r = Upload("TradeOrdersSend", "S1");
            Assert.True((bool)r["IsSuccess"]);
            var body = Body(p, 0);
            Assert.Equal("gy.erp.trade.deliverys.update", (string)body["method"]);
            Assert.Equal("T1", (string)body["code"]);
            Assert.Equal("E123", (string)body["mail_no"]);
            Assert.Equal("AK", (string)body["appkey"]);
            Assert.Equal("2026-01-04 08:00:00", (string)body["deliverys_state_paramlist"][1]["operator_date"]);
        }

        [Fact]
        public void ECNetSaleSendBillSendsTheLinesAtTheirPriceFromTheSendWarehouse()
        {
            // The line goes at its discount price of 80 and quantity 3. W1 is mapped to GW1, and
            // the express code YTO comes from the member row.
            using var p = Seed(SendBill, "{\"success\":true,\"code\":\"SO9\"}");
            var r = Upload("ECNetSaleSendBill", "S1");
            Assert.Equal("SO9", (string)r["code"]);
            var body = Body(p, 0);
            Assert.Equal("销售订单", (string)body["order_type_code"]);
            Assert.Equal("GW1", (string)body["warehouse_code"]);
            Assert.Equal("YTO", (string)body["express_code"]);
            Assert.Equal("80", (string)body["details"][0]["price"]);
            Assert.Equal("3", (string)body["details"][0]["qty"]);
        }

        [Fact]
        public void ECReturnAddsTheReturnPerOrderCodeThenMarksTheLinesRefunded()
        {
            // Replies RE1 and Ok answer the return add and the refund update. trade_code SO1 is
            // the xxCode of the returned G1 line, and type_code comes from the option 退货类型. The
            // test expects 20 as the line amount, where the line has unit price 100, discount
            // price 80 and quantity 1.
            using var p = Seed(Return + Uploaded + "INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES(1,'退货类型','RT1');", "{\"success\":true,\"code\":\"RE1\"}", Ok);
            var r = Upload("ECReturn", "R1");
            Assert.True((bool)r["IsSuccess"]);
            Assert.Equal("RE1", (string)r["code"]);
            var ret = Body(p, 0);
            Assert.Equal("gy.erp.trade.return.add", (string)ret["method"]);
            Assert.Equal("SO1", (string)ret["trade_code"]);
            Assert.Equal("RT1", (string)ret["type_code"]);
            Assert.Equal("20", (string)ret["item_detail"][0]["amount"]);
            Assert.Equal("gy.erp.trade.refund.update", (string)Body(p, 1)["method"]);
            Assert.Equal("T1BC18000", (string)Body(p, 1)["oid"]);
        }

        [Fact]
        public void ECReturnOfAnOrderNeverUploadedIsSkippedWithoutACall()
        {
            // No replies are given, and none are needed because the return is refused before any
            // request.
            using var p = Seed(Return);
            var r = Upload("ECReturn", "R1");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal("404系统跳过-网售订单未上传", (string)r["errorDesc"]);
            Assert.Empty(p.Requests);
        }

        [Fact]
        public void ReturnsToTheMemberShopCarryTheCustomerMemberCode()
        {
            // With 订单同步到会员店铺 on, the return goes to shop VSHOP and carries C1's member code GV1
            // from the Vip row.
            using var p = Seed(Return + Uploaded + Vip + "INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES(1,'订单同步到会员店铺','1'),(1,'会员店铺','VSHOP');", Ok, Ok);
            Upload("ECReturn", "R1");
            Assert.Equal("VSHOP", (string)Body(p, 0)["shop_code"]);
            Assert.Equal("GV1", (string)Body(p, 0)["vip_code"]);
        }

        [Fact]
        public void ECReturnRefundAddsTheRefundTypedByWhetherTheGoodsWereShipped()
        {
            // The Replace turns the return into type 1. With no send bill, the refund is typed 002
            // and its line names the Guanyi barcode GB1. The first upload sends two requests, so
            // after a send-bill row covering goods 1 is added, the second upload's refund add is
            // request 2 and is typed 003.
            using var p = Seed(Return.Replace("'2026-01-05 10:00:00',2,", "'2026-01-05 10:00:00',1,") + Uploaded, "{\"success\":true,\"code\":\"RF1\"}", Ok, Ok, Ok, Ok);
            var r = Upload("ECReturnRefund", "R1");
            Assert.Equal("RF1", (string)r["code"]);
            var body = Body(p, 0);
            Assert.Equal("gy.erp.trade.refund.add", (string)body["method"]);
            Assert.Equal("002", (string)body["type_code"]);
            Assert.Equal("GB1", (string)body["item_detail"][0]["barcode"]);
            TestKit.Exec("INSERT INTO ErpNetSaleSendBill(SaleSendBillId,TradeId,Remark) VALUES('S1','T1','');INSERT INTO ErpNetSaleSendBillYfDetail(SaleSendBillId,GoodsId) VALUES('S1',1);");
            Upload("ECReturnRefund", "R1");
            Assert.Equal("003", (string)Body(p, 2)["type_code"]);
            // Type 2 without the option 网售退货单-上传生成退款单 adds no refund
            TestKit.Exec("UPDATE ECReturn SET Type = 2");
            // Requests sent so far are counted, so the check below looks only at what the type-2
            // upload posts.
            int sent = p.Requests.Count;
            Assert.Equal("退货单不生成退款单跳过", (string)Upload("ECReturnRefund", "R1")["code"]);
            Assert.DoesNotContain(p.Requests.Skip(sent), q => ((string)q["body"]).Contains("gy.erp.trade.refund.add"));
        }

        [Fact]
        public void ECReturnRefundOfAnOrderNeverUploadedIsASkippedSuccess()
        {
            // Unlike ECReturn, a refund of a never-uploaded order reports success with a skip
            // code, still without a request.
            using var p = Seed(Return);
            var r = Upload("ECReturnRefund", "R1");
            Assert.True((bool)r["IsSuccess"]);
            Assert.Equal("网售订单未上传-跳过", (string)r["code"]);
            Assert.Empty(p.Requests);
        }

        /// <summary>
        /// Every module posts one stock adjustment with a single line. Outgoing quantities are
        /// negated (delivery 3 to -3, outbound 8 to -8). Receipts stay positive at 6, and the
        /// adjust bill keeps its -2.
        /// </summary>
        [Theory]
        [InlineData("WareDelivery", "D1", "-3")]
        [InlineData("ReceiptShopReturn", "RC1", "6")]
        [InlineData("ReceiptCustomerReturn", "RC1", "6")]
        [InlineData("WarehouseStockIn", "RC1", "6")]
        [InlineData("WarehouseStockOut", "OB1", "-8")]
        [InlineData("WarehouseStockAdjust", "SA1", "-2")]
        public void StockBillsGoAsOneStockAdjustment(string module, string billId, string qty)
        {
            using var p = Seed(Bills, Ok);
            var r = Upload(module, billId);
            Assert.True((bool)r["IsSuccess"]);
            Assert.Equal("GY1", (string)r["code"]);
            var body = Body(p, 0);
            Assert.Equal("gy.erp.stock.adjust.add", (string)body["method"]);
            Assert.Equal("GW1", (string)body["warehouse_code"]);
            Assert.Equal(qty, (string)body["detail_list"].Single()["qty"]);
            Assert.Equal("gy.erp.stock.adjust.add", Scalar("SELECT ApiName FROM GYAPILog WHERE BillId='" + billId + "'"));
        }

        [Theory]
        [InlineData("WarehouseStockIn", "RC1", "其他入库单", "gy.erp.stock.other.in.add", "6")]
        [InlineData("WarehouseStockOut", "OB1", "其他出库单", "gy.erp.stock.other.out.add", "8")]
        public void StockInAndOutGoAsOtherBillsWhenTheSynchSettingSaysSo(string module, string billId, string gyBillName, string method, string qty)
        {
            // A GYAPIBillSynch row naming a Guanyi bill switches stock-in and stock-out to
            // other-in and other-out bills. These carry the bill id as wms_bizcode and unsigned
            // quantities 6 and 8.
            using var p = Seed(Bills + "INSERT INTO GYAPIBillSynch(ModularId,SynchPlatform,gyBillName) VALUES('" + module + "','管易','" + gyBillName + "');", Ok);
            Upload(module, billId);
            var body = Body(p, 0);
            Assert.Equal(method, (string)body["method"]);
            Assert.Equal(billId, (string)body["wms_bizcode"]);
            Assert.Equal(qty, (string)body["details"].Single()["qty"]);
        }

        [Theory]
        [InlineData("PurchaseOrder", "PO1", "gy.erp.purchase.add", "4")]
        [InlineData("ReceiptNotice", "RN1", "gy.erp.purchase.add", "5")]
        [InlineData("PurchaseArrive", "RC1", "gy.erp.purchase.arrive.add", "6")]
        public void PurchaseBillsGoToTheSupplier(string module, string billId, string method, string qty)
        {
            // Supplier P1 is mapped to SUP1. A receipt notice is sent through the same method as a
            // purchase order, with its own quantity of 5.
            using var p = Seed(Bills, Ok);
            Assert.True((bool)Upload(module, billId)["IsSuccess"]);
            var body = Body(p, 0);
            Assert.Equal(method, (string)body["method"]);
            Assert.Equal("SUP1", (string)body["supplier_code"]);
            Assert.Equal(qty, (string)body["detail_list"].Single()["qty"]);
        }

        [Fact]
        public void PurchaseReturnIsConfirmedOutboundWithTheReturnedCode()
        {
            // The return add answers with PR9, which the outbound confirmation then quotes.
            using var p = Seed(Bills, "{\"success\":true,\"code\":\"PR9\"}", Ok);
            Assert.Equal("PR9", (string)Upload("PurchaseReturn", "PR1")["code"]);
            Assert.Equal("gy.erp.purchase.return.add", (string)Body(p, 0)["method"]);
            // The loop waits up to 60 × 100 ms for the second request, so the test tolerates it
            // arriving after Upload has returned.
            for (int i = 0; i < 60 && p.Requests.Count < 2; i++) Thread.Sleep(100);
            Assert.Equal("gy.erp.purchase.return.out", (string)Body(p, 1)["method"]);
            Assert.Equal("PR9", (string)Body(p, 1)["code"]);
        }

        [Fact]
        public void GYAPIWarehouseStockAdjustSendsTheRowsAsStored()
        {
            // The SKU code of goods 1 is set to 无色码. The line is then sent with no sku_code at
            // all, and qty stays -2.
            using var p = Seed(Bills + "UPDATE View_GYAPIBarCode SET GYSku_code = '无色码' WHERE GoodsId = 1;", Ok);
            Assert.Equal("操作成功", (string)Upload("GYAPIWarehouseStockAdjust", "SA1")["errorDesc"]);
            Assert.Equal("GW1", (string)Body(p, 0)["warehouse_code"]);
            var line = Body(p, 0)["detail_list"].Single();
            Assert.Equal("-2", (string)line["qty"]);
            Assert.Null(line["sku_code"]);
        }

        [Fact]
        public void WarehouseStockTakingCountsTheBill()
        {
            using var p = Seed(Bills, Ok);
            Assert.True((bool)Upload("WarehouseStockTaking", "ST1")["IsSuccess"]);
            Assert.Equal("gy.erp.stock.count.add", (string)Body(p, 0)["method"]);
            // Here qty is read as a number, where the other bodies are read as strings.
            Assert.Equal(9, (int)Body(p, 0)["details"].Single()["qty"]);
        }

        [Fact]
        public void WarehouseStockAllCountsTheWholeStockInBatchesOf500()
        {
            // The two recursive inserts add sizes 2 to 501, which is 500 more SKUs with one unit
            // each. Together with size 1 this makes 501 stock lines, sent as a batch of 500 and a
            // batch of 1.
            using var p = Seed(Bills + @"WITH RECURSIVE n(i) AS (SELECT 2 UNION ALL SELECT i+1 FROM n WHERE i<501)
                INSERT INTO View_GYAPIBarCode(GoodsId,ColorId,SizeId,SpecId,GYItem_code,GYSku_code,BarCode,PlatformType) SELECT 1,1,i,1,'I1','S'||i,'B'||i,'管易' FROM n;
                WITH RECURSIVE n(i) AS (SELECT 2 UNION ALL SELECT i+1 FROM n WHERE i<501) INSERT INTO ErpWarehouseStockDetail(StockId,ColorId,SizeId,SpecId,Quantity) SELECT 's',1,i,1,1 FROM n;", Ok, Ok);
            Assert.Equal("操作成功", (string)Upload("WarehouseStockAll", "W1")["errorDesc"]);
            Assert.Equal(2, p.Requests.Count);
            Assert.Equal(500, Body(p, 0)["details"].Count());
            Assert.Single(Body(p, 1)["details"]);
        }

        [Fact]
        public void WarehouseAreaPositionBindsEachBarcodeToItsLocation()
        {
            // Goods 1 and 2 both lie in location L-01 of W1, and each barcode is bound in its own
            // request. The arrival order is not fixed, so the barcodes are sorted before
            // comparing.
            using var p = Seed(@"INSERT INTO ErpBaseWarehouseArea(AreaId,WarehouseId) VALUES(1,'W1');INSERT INTO ErpStorageLocation(LocationId,AreaId,WarehouseId,LocationName) VALUES(1,1,'W1','L-01');
                INSERT INTO ErpStorageLocationSku(LocationId,GoodsId,ColorId,SizeId,SpecId) VALUES(1,1,1,1,1),(1,2,1,1,1);", Ok, Ok);
            Assert.True((bool)Upload("WarehouseAreaPosition", "W1")["IsSuccess"]);
            Assert.Equal(new[] { "GB1", "GB2" }, p.Requests.Select((q, i) => (string)Body(p, i)["barcode"]).OrderBy(b => b));
            Assert.Equal("L-01", (string)Body(p, 0)["location_code"]);
            Assert.Equal("AK", (string)Body(p, 0)["appkey"]);
        }

        [Fact]
        public void APlatformRefusalFailsTheUploadAndIsLogged()
        {
            // The platform's errorDesc becomes the upload's error and the log's ExceptionMsg, and
            // the log row is marked failed.
            using var p = Seed(Bills, "{\"success\":false,\"errorDesc\":\"库存不足\"}");
            var r = Upload("WareDelivery", "D1");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal("库存不足", (string)r["errorDesc"]);
            var log = TestKit.Query("SELECT IsSuccee,ExceptionMsg FROM GYAPILog").Rows[0];
            Assert.Equal(0L, Convert.ToInt64(log[0]));
            Assert.Equal("库存不足", log[1]);
        }

        [Fact]
        public void ABillWithoutAGuanyiWarehouseIsSkippedWithoutACall()
        {
            // W9 has no 管易 warehouse mapping, so the bill is skipped before any call. No replies
            // are needed.
            using var p = Seed(Bills + "UPDATE ErpDelivery SET WarehouseId='W9';");
            var r = Upload("WareDelivery", "D1");
            Assert.Equal("404系统跳过:无对应仓库信息", (string)r["errorDesc"]);
            Assert.Empty(p.Requests);
        }
    }
}
