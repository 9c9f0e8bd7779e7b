// 006 Pritalia (E3): each upload, download and pushed bill through the example host against the E3 stand-in.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ECApi.Tests
{
    /// <summary>
    /// Each test drives the host through TestKit.Run as an upload, download or create command for
    /// the Pritalia module, then checks the form fields captured in Sent and the rows left in the
    /// database. xUnit builds a new instance for each test, so the constructor gives every test a
    /// fresh database.
    /// </summary>
    public class PritaliaTests
    {
        /// <summary>
        /// The default reply. Tests treat status api-success as accepted, and an api-failure
        /// reply's message becomes errorDesc and the log's ExceptionMsg.
        /// </summary>
        const string Ok = "{\"status\":\"api-success\",\"message\":\"ok\",\"data\":{}}";
        /// <summary>
        /// Static so the static helpers can read it. Each Run replaces it, so assertions only ever
        /// see the requests of the latest run.
        /// </summary>
        static List<Dictionary<string, string>> Sent;

        public PritaliaTests()
        {
            // A new database first, then seed rows scoped to branch 1. Their platform type string
            // is the same one that E3 writes into GYAPISetting, and SpecId 0 matches the spec that
            // Bill writes.
            TestKit.NewDb();
            // goods G1 colour 1 size 1 is E3 sku SKU1; customer C1 = KH1, warehouse W1 = CK1, supplier S1 = GHS1
            TestKit.Exec(@"INSERT INTO ErpGoods(GoodsId,GoodsNo,GoodsName,UnitPrice,IsOnlineGoods) VALUES(1,'G1','Shirt',100,1);
                INSERT INTO View_GYAPIBarCode(GoodsId,ColorId,SizeId,SpecId,BranchId,GYSku_code,GYItem_code,BarCode,PlatformType) VALUES(1,1,1,0,1,'SKU1','G1','B1','百胜E3');
                INSERT INTO GYAPICustomer(GYCode,CustomerId,BranchId,PlatformType) VALUES('KH1','C1',1,'百胜E3');
                INSERT INTO GYAPIWarehouse(GYCode,WarehouseId,BranchId,PlatformType) VALUES('CK1','W1',1,'百胜E3');
                INSERT INTO GYAPISupply(GYCode,SupplyId,BranchId,PlatformType) VALUES('GHS1','S1',1,'百胜E3')");
        }

        /// <summary>The E3 stand-in, with branch 1's E3 settings pointing at it.</summary>
        static FakePlatform E3(params string[] replies)
        {
            // With no replies given, the platform gets a single Ok.
            var p = new FakePlatform(replies.Length == 0 ? new[] { Ok } : replies);
            // Settings and options are deleted first, so branch 1 has exactly one settings row and
            // one set of options pointing at this run's platform, however many runs a test makes.
            // E3 calls use Url/e3 and Qimen options use Url/qm, so one platform records both kinds
            // of call.
            TestKit.Exec("DELETE FROM GYAPISetting; DELETE FROM GYAPIOption; INSERT INTO GYAPISetting(BranchId,PlatformType,ApiUrl,Appkey,Secret) VALUES(1,'百胜E3','" + p.Url + "/e3','K','S');"
                + "INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES(1,'奇门Url','" + p.Url + "/qm'),(1,'奇门AppKey','QK'),(1,'奇门AppSecret','QS'),(1,'奇门SessionKey','SK'),(1,'奇门CustomerId','CUS'),(1,'奇门TargetAppKey','TAK')");
            return p;
        }

        /// <summary>Runs the command against E3 answering the replies (ok by default); Sent holds each request's form.</summary>
        static JObject Run(string[] replies, params string[] args)
        {
            // The platform is disposed after the run, once its Requests have been read into Sent.
            using (var p = E3(replies))
            {
                // Every command gets BranchId=1 appended after its own arguments.
                JObject r = TestKit.Run(args.Concat(new[] { "BranchId=1" }).ToArray());
                // Query string and body are joined with '&' and split into pairs. Pieces without
                // '=' are dropped, each pair splits at its first '=' only, and values are
                // URL-decoded. Example: query serviceType=kctzd.add with body data=%5B%5D gives
                // serviceType kctzd.add and data [].
                Sent = p.Requests.Select(q => ((string)q["query"] + "&" + (string)q["body"]).Split('&').Where(kv => kv.Contains('='))
                    .Select(kv => kv.Split('=', 2)).ToDictionary(kv => kv[0], kv => WebUtility.UrlDecode(kv[1]))).ToList();
                return r;
            }
        }

        /// <summary>
        /// Replies come after the bill id in the parameter list but are handed to Run first.
        /// </summary>
        static JObject Up(string module, string billId, params string[] replies) => Run(replies, "upload", "Pritalia", module, billId);

        /// <summary>
        /// Parses the data field of request i. Tests index the result by position when the host
        /// sent an array and by name when it sent an object.
        /// </summary>
        static JToken Data(int i = 0) => JToken.Parse(Sent[i]["data"]);

        /// <summary>A bill in table (id column idCol) with one line: goods 1, colour 1, size 1, qty pieces.</summary>
        static void Bill(string table, string idCol, string id, string cols, string vals, int qty = 5)
        {
            // The goods id column is idCol minus its last two characters, plus GoodsId:
            // StockAdjustID gives StockAdjustGoodsId, and ReceiptId gives ReceiptGoodsId.
            string goodsCol = idCol.Substring(0, idCol.Length - 2) + "GoodsId";
            // Writes a header row, one goods row keyed id-1, and one detail row with colour 1,
            // size 1, spec 0, which is the combination the constructor maps to SKU1.
            TestKit.Exec($"INSERT INTO {table}({idCol},{cols}) VALUES('{id}',{vals});"
                + $"INSERT INTO {table}Goods({goodsCol},{idCol},GoodsId) VALUES('{id}-1','{id}',1);"
                + $"INSERT INTO {table}GoodsDetail({goodsCol},ColorId,SizeId,SpecId,Quantity) VALUES('{id}-1',1,1,0,{qty})");
        }

        static void AssertOk(JObject r, string serviceType)
        {
            // Uses the host's errorDesc as the failure message, so a broken upload shows its
            // reason.
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            // Only the last request is checked, which for two-step uploads is the final call.
            Assert.Equal(serviceType, Sent.Last()["serviceType"]);
            // Reads the newest API log row. IsSuccee comes back as a long, hence 1L.
            DataTable log = TestKit.Query("SELECT ApiName,IsSuccee FROM GYAPILog ORDER BY AutoID DESC LIMIT 1");
            Assert.Equal(serviceType, log.Rows[0]["ApiName"]);
            Assert.Equal(1L, log.Rows[0]["IsSuccee"]);
        }

        // ---- uploads: kctzd.add (stock adjustments) ----

        [Fact]
        public void CustomerStockAdjustRejectedDeliveryNegatesAndSuffixesTheBill()
        {
            // The CodingCodeText value is the case this test covers. The bill is sent as SA1-1,
            // its 5 pieces go as -5, and the customer goes at its mapped code KH1.
            Bill("ErpCustStockAdjust", "StockAdjustID", "SA1", "CustomerId,BranchId,CodingCodeText,CreateUserName", "'C1',1,'拒收-释放库存','u'");
            AssertOk(Up("CustomerStockAdjust", "SA1"), "kctzd.add");
            Assert.Equal("SA1-1", (string)Data()[0]["djbh"]);
            Assert.Equal("KH1", (string)Data()[0]["ckCode"]);
            Assert.Equal(-5, (int)Data()[0]["sku"][0]["number"]);
        }

        /// <summary>
        /// A customer purchase return uses the same kctzd.add service, with a positive quantity.
        /// </summary>
        [Fact]
        public void CustPurchaseReturnSendsSkuAndNumber()
        {
            Bill("ErpCustPurchaseReturn", "CustPurchaseReturnId", "CP1", "CustomerId,BranchId,CreateUserName", "'C1',1,'u'");
            AssertOk(Up("CustPurchaseReturn", "CP1"), "kctzd.add");
            Assert.Equal("SKU1", (string)Data()[0]["sku"][0]["sku"]);
            Assert.Equal(5, (int)Data()[0]["sku"][0]["number"]);
        }

        /// <summary>
        /// For the same 5-piece line, stock in sends +5 and stock out sends -5. The out bill keeps
        /// its own id as djbh, unlike the suffixed adjustment above.
        /// </summary>
        [Fact]
        public void CustomerStockInAndOutSendOppositeSigns()
        {
            Bill("ErpCustReceipt", "ReceiptID", "CR1", "CustomerId,BranchId,CreateTime", "'C1',1,'2026-01-02'");
            AssertOk(Up("CustomerStockIn", "CR1"), "kctzd.add");
            Assert.Equal("KH1", (string)Data()[0]["ckCode"]);
            Assert.Equal(5, (int)Data()[0]["sku"][0]["number"]);
            Bill("ErpCustOutbound", "CustOutboundId", "CO1", "CustomerId,BranchId", "'C1',1");
            AssertOk(Up("CustomerStockOut", "CO1"), "kctzd.add");
            Assert.Equal("CO1", (string)Data()[0]["djbh"]);
            Assert.Equal(-5, (int)Data()[0]["sku"][0]["number"]);
        }

        /// <summary>
        /// Adjustment, stock in and stock out each run separately at warehouse code CK1. In is +5
        /// and out is -5, as for customers.
        /// </summary>
        [Fact]
        public void WarehouseStockAdjustInAndOut()
        {
            Bill("ErpStockAdjust", "StockAdjustID", "WA1", "WarehouseId,BranchId", "'W1',1");
            AssertOk(Up("WarehouseStockAdjust", "WA1"), "kctzd.add");
            Assert.Equal("CK1", (string)Data()[0]["ckCode"]);
            Bill("ErpReceipt", "ReceiptId", "WI1", "WarehouseId,BranchId,ReceiptDate,CreateTime,Type", "'W1',1,'2026-01-02','2026-01-02',1");
            AssertOk(Up("WarehouseStockIn", "WI1"), "kctzd.add");
            Assert.Equal(5, (int)Data()[0]["sku"][0]["number"]);
            Bill("ErpOutbound", "OutboundId", "WO1", "WarehouseId,BranchId,OutboundDate", "'W1',1,'2026-01-02'");
            AssertOk(Up("WarehouseStockOut", "WO1"), "kctzd.add");
            Assert.Equal(-5, (int)Data()[0]["sku"][0]["number"]);
        }

        /// <summary>
        /// S9 has no supplier mapping, so the upload fails and Sent stays empty: the mapping is
        /// checked before any request.
        /// </summary>
        [Fact]
        public void SupplyStockAdjustIsSentAtTheSuppliersCode()
        {
            Bill("ErpSupplyStockAdjust", "StockAdjustID", "SS1", "SupplyId,BranchId", "'S1',1");
            AssertOk(Up("SupplyStockAdjust", "SS1"), "kctzd.add");
            Assert.Equal("GHS1", (string)Data()[0]["ckCode"]);
            Bill("ErpSupplyStockAdjust", "StockAdjustID", "SS2", "SupplyId,BranchId", "'S9',1");
            Assert.False((bool)Up("SupplyStockAdjust", "SS2")["IsSuccess"]);
            Assert.Empty(Sent);
        }

        // ---- uploads: notices (cgthtzd.add), purchase, wholesale returns ----

        [Fact]
        public void CustomerSortingInstructionAndPuReturnNoticeSendReturnNotices()
        {
            // Sorting, instruction and purchase-return notices all go out as cgthtzd.add.
            Bill("ErpSorting", "SortingID", "SO1", "WarehouseId,CustomerId,BranchId", "'W1','C1',1");
            AssertOk(Up("CustomerSorting", "SO1"), "cgthtzd.add");
            Assert.Equal("SO1", (string)Data()[0]["djbh"]);
            Assert.Equal("SKU1", (string)Data()[0]["sku"][0]["sku"]);
            Bill("ErpInstruction", "InstructionId", "IN1", "OutItemId,Type,BranchId,CreateTime", "'W1',1,1,'2026-01-02'");
            // Updates every instruction goods row, which at this point is only IN1's single line.
            // The expected dj of 30 shows that OutPrice is sent, not InPrice.
            TestKit.Exec("UPDATE ErpInstructionGoods SET OutPrice = 30, InPrice = 20");
            AssertOk(Up("Instruction1", "IN1"), "cgthtzd.add");
            Assert.Equal("CK1", (string)Data()[0]["ckCode"]);
            Assert.Equal(30m, (decimal)Data()[0]["sku"][0]["dj"]);
            Bill("ErpPuReturnNotice", "PuReturnNoticeId", "PN1", "WarehouseId,SupplyId,BranchId,CreateTime", "'W1','S1',1,'2026-01-02'");
            AssertOk(Up("PuReturnNotice", "PN1"), "cgthtzd.add");
            Assert.Equal(5, (int)Data()[0]["sku"][0]["sl"]);
        }

        /// <summary>
        /// These two services send a single object as data, so Data() is indexed by name.
        /// </summary>
        [Fact]
        public void PurchaseArriveAndReturn()
        {
            Bill("ErpReceipt", "ReceiptId", "PA1", "WarehouseId,SupplyId,BranchId,ReceiptDate,Type", "'W1','S1',1,'2026-01-02',1");
            AssertOk(Up("PurchaseArrive", "PA1"), "spjhd.add");
            Assert.Equal("GHS1", (string)Data()["ghsCode"]);
            Bill("ErpPurchaseReturn", "PurchaseReturnId", "PR1", "WarehouseId,SupplyId,BranchId,PurchaseReturnDate,CreateTime", "'W1','S1',1,'2026-01-02','2026-01-02'");
            AssertOk(Up("PurchaseReturn", "PR1"), "cktcd.add");
            Assert.Equal("CK1", (string)Data()["warehouseCode"]);
        }

        /// <summary>
        /// The same receipt RC1 is uploaded through two modules. Each sends pfthd.add with customer
        /// KH1.
        /// </summary>
        [Fact]
        public void ReceiptCustomerAndShopReturnSendWholesaleReturns()
        {
            Bill("ErpReceipt", "ReceiptId", "RC1", "WarehouseId,CustomerId,BranchId,ReceiptDate,CreateTime,Type", "'W1','C1',1,'2026-01-02','2026-01-02',3");
            AssertOk(Up("ReceiptCustomerReturn", "RC1"), "pfthd.add");
            Assert.Equal("RC1", (string)Data()["djbh"]);
            Assert.Equal("KH1", (string)Data()["khCode"]);
            AssertOk(Up("ReceiptShopReturn", "RC1"), "pfthd.add");
            Assert.Equal("KH1", (string)Data()["khCode"]);
        }

        /// <summary>
        /// A delivery goes out as pfxhd.add with the customer's mapped code.
        /// </summary>
        [Fact]
        public void WareDeliverySendsAWholesaleDelivery()
        {
            Bill("ErpDelivery", "DeliveryId", "DE1", "WarehouseId,CustomerId,BranchId,DeliveryDate,ManualNo", "'W1','C1',1,'2026-01-02','M1'");
            AssertOk(Up("WareDelivery", "DE1"), "pfxhd.add");
            Assert.Equal("KH1", (string)Data()["khCode"]);
        }

        // ---- uploads: whole stock (syncKc) ----

        [Fact]
        public void StockAllUploadsSendTheWholeStockOfCustomerWarehouseAndSupplier()
        {
            // Seeds one stock row per unit: 7 at C1, 8 at W1 and 9 at S1. For StockAll uploads,
            // the bill id argument is the unit id itself.
            TestKit.Exec(@"INSERT INTO ErpCustomerStock(StockId,CustomerId,GoodsId) VALUES('K1','C1',1); INSERT INTO ErpCustomerStockDetail(StockId,ColorId,SizeId,SpecId,Quantity) VALUES('K1',1,1,0,7);
                INSERT INTO ErpWarehouseStock(StockId,WarehouseId,GoodsId) VALUES('K2','W1',1); INSERT INTO ErpWarehouseStockDetail(StockId,ColorId,SizeId,SpecId,Quantity) VALUES('K2',1,1,0,8);
                INSERT INTO ErpSupplyStock(StockId,SupplyId,GoodsId) VALUES('K3','S1',1); INSERT INTO ErpSupplyStockDetail(StockId,ColorId,SizeId,SpecId,Quantity) VALUES('K3',1,1,0,9)");
            AssertOk(Up("CustomerStockAll", "C1"), "syncKc");
            Assert.Equal("KH1", (string)Data()["ckdm"]);
            Assert.Equal(7, (int)Data()["kc_data"][0]["sl"]);
            AssertOk(Up("WarehouseStockAll", "W1"), "syncKc");
            Assert.Equal("SKU1", (string)Data()["kc_data"][0]["skuCode"]);
            AssertOk(Up("SupplyStockAll", "S1"), "syncKc");
            Assert.Equal("GHS1", (string)Data()["ckdm"]);
        }

        [Fact]
        public void StockAllWithoutStockIsSkippedWithoutACall()
        {
            // With no stock rows, the upload succeeds, reports a skip through errorDesc's prefix,
            // and sends nothing.
            JObject r = Up("CustomerStockAll", "C1");
            Assert.True((bool)r["IsSuccess"]);
            Assert.StartsWith("404系统跳过", (string)r["errorDesc"]);
            Assert.Empty(Sent);
        }

        // ---- uploads: basic data ----

        [Fact]
        public void SupplyInfoAddsTheSupplierAndMapsItOnSuccess()
        {
            // The bill id x does not pick the supplier; SupplyIds=S2 does. On success, GYAPISupply
            // maps SC2 to S2.
            TestKit.Exec("INSERT INTO ErpSupply(SupplyId,SupplyCode,SupplyName) VALUES('S2','SC2','Maker')");
            JObject r = Run(new string[0], "upload", "Pritalia", "SupplyInfo", "x", "SupplyIds=S2");
            AssertOk(r, "suppliers.add");
            Assert.Equal("SC2", (string)Data()[0]["ghsdm"]);
            Assert.Equal("S2", TestKit.Query("SELECT SupplyId FROM GYAPISupply WHERE GYCode='SC2'").Rows[0][0]);
        }

        [Fact]
        public void SupplyInfoRefusedByE3MapsNothing()
        {
            TestKit.Exec("INSERT INTO ErpSupply(SupplyId,SupplyCode,SupplyName) VALUES('S2','SC2','Maker')");
            // A refused add writes no mapping and records E3's message both as errorDesc and in
            // GYAPILog.
            JObject r = Run(new[] { "{\"status\":\"api-failure\",\"message\":\"dup\"}" }, "upload", "Pritalia", "SupplyInfo", "x", "SupplyIds=S2");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal("dup", (string)r["errorDesc"]);
            Assert.Empty(TestKit.Query("SELECT 1 FROM GYAPISupply WHERE GYCode='SC2'").Rows);
            Assert.Equal("dup", TestKit.Query("SELECT ExceptionMsg FROM GYAPILog").Rows[0][0]);
        }

        [Fact]
        public void GoodsInfoAddsProductThenSkusAndRebuildsTheBarcodeMapping()
        {
            // Deleting View_GYAPIBarCode removes the constructor's mapping, so the final assertion
            // shows the upload rebuilt it from barcode B1.
            TestKit.Exec(@"UPDATE ErpGoods SET IsHasSku=1; INSERT INTO ErpGoodsColor(GoodsId,ColorId,ColorCode,IsEnable) VALUES(1,1,'01',1);
                INSERT INTO ErpGoodsSize(GoodsId,SizeId,Size,IsEnable) VALUES(1,1,'M',1); INSERT INTO ErpGoodsSpec(GoodsId,SpecId,SpecName,IsEnable) VALUES(1,0,'',1); INSERT INTO ErpBaseGoodsSize(SizeId,SizeCode) VALUES(1,'M');
                INSERT INTO vErpBarCodeGb(GoodsId,ColorId,SizeId,SpecId,BarCode) VALUES(1,1,1,0,'B1');
                INSERT INTO ErpBarCode(BarCode,GoodsId,ColorId,SizeId,SpecId) VALUES('B1',1,1,1,0); DELETE FROM View_GYAPIBarCode");
            // Two replies for two calls: products.add goes first, then skus.add, which AssertOk
            // sees as the last request.
            JObject r = Run(new[] { Ok, Ok }, "upload", "Pritalia", "GoodsInfo", "x", "GoodsIds=1");
            AssertOk(r, "skus.add");
            Assert.Equal("products.add", Sent[0]["serviceType"]);
            Assert.Equal("G1", (string)Data(0)[0]["goods_sn"]);
            Assert.Equal("B1", (string)Data(1)[0]["sku"]);
            Assert.Equal("B1", TestKit.Query("SELECT GYSku_code FROM View_GYAPIBarCode WHERE GoodsId=1").Rows[0][0]);
        }

        // ---- uploads: instruction completion ----

        [Fact]
        public void InstructionCompleteCancelsOnlyANoticeThatWasUploaded()
        {
            // Without a GYAPIBillLog row, nothing is cancelled and no request is sent, yet the
            // result is success. No sorting bill exists here; only the logged successful
            // CustomerSorting upload of SO1 enables the cancel.
            JObject r = Up("InstructionComplete", "SO1");
            Assert.True((bool)r["IsSuccess"]);
            Assert.Empty(Sent);
            TestKit.Exec("INSERT INTO GYAPIBillLog(ModuleId,ItemNo,IsSuccee) VALUES('CustomerSorting','SO1',1)");
            AssertOk(Up("InstructionComplete", "SO1"), "cgthtzd.cancel");
            Assert.Equal("SO1", (string)Data()[0]["djbh"]);
        }

        // ---- uploads: web orders, returns and Qimen ----

        const string Trade = @"INSERT INTO ECTrade(TradeId,ManualNo,CustomerId,BranchId,TradeTime,PayTime,ReceiverName,ReceiverPhone,PostFee,TotalAmount,TradeFrom,Status)
            VALUES('T1','M1','C1',1,'2026-01-02','2026-01-02','Ann','13800000000',10,110,'电商','WAIT_SELLER_SEND_GOODS');";

        [Fact]
        public void TradeOrdersSendsTheOrderWithItsSkuAndAmount()
        {
            // size 2 (SKU2) is wholly returned and left out
            TestKit.Exec(Trade + "INSERT INTO ECTradeDetail(TradeId,GoodsId,ColorId,SizeId,SpecId,Quantity,DiscountPrice,RetailPrice) VALUES('T1',1,1,1,0,2,50,100),('T1',1,1,2,0,1,50,100);"
                + "INSERT INTO View_GYAPIBarCode(GoodsId,ColorId,SizeId,SpecId,BranchId,GYSku_code,GYItem_code,BarCode,PlatformType) VALUES(1,1,2,0,1,'SKU2','G1','B2','百胜E3');"
                + "INSERT INTO ECReturn(ReturnId,TradeId,Status) VALUES('R1','T1','同意退货');INSERT INTO ECReturnDetail(ReturnId,GoodsId,ColorId,SizeId,SpecId,Quantity) VALUES('R1',1,1,2,0,1)");
            AssertOk(Up("TradeOrders", "T1"), "order.detail.add");
            JToken order = Data()["data"][0];
            Assert.Single(order["items"]);
            Assert.Equal("T1", (string)order["order_sn"]);
            Assert.Equal("13800000000", (string)order["receiver_tel"]);
            Assert.Equal("SKU1", (string)order["items"][0]["sku_sn"]);
            Assert.Equal(2, (int)order["items"][0]["goods_number"]);
            // 110 equals Trade's TotalAmount, and also the kept line of 2 × 50 plus PostFee 10.
            Assert.Equal(110m, (decimal)order["order_amount"]);
        }

        [Fact]
        public void AnUnmappedBarcodeStopsTheUploadBeforeE3()
        {
            // Colour 2 has no barcode mapping, so the upload stops with a failure before any
            // request is sent.
            TestKit.Exec(Trade + "INSERT INTO ECTradeDetail(TradeId,GoodsId,ColorId,SizeId,SpecId,Quantity,DiscountPrice) VALUES('T1',1,2,1,0,2,50)");
            JObject r = Up("TradeOrders", "T1");
            Assert.False((bool)r["IsSuccess"]);
            Assert.StartsWith("存在未对应货品信息", (string)r["errorDesc"]);
            Assert.Empty(Sent);
        }

        /// <summary>
        /// A sale bill for trade T1, still waiting to ship, sent from warehouse W1.
        /// </summary>
        const string SendBill = @"INSERT INTO ErpNetSaleSendBill(SaleSendBillId,TradeId,ManualNo,CustomerId,SendWarehouseId,BranchId,Status) VALUES('NS1','T1','M1','C1','W1',1,'WAIT_SELLER_SEND_GOODS');";

        [Fact]
        public void TradeOrdersSendUpdatesTheQimenOrderOnceAndLogsItByOrderNumber()
        {
            TestKit.Exec(Trade + SendBill + "INSERT INTO ErpNetSaleSendBillYfDetail(SaleSendBillId,LogisticsID,ExpressNo,SendDate) VALUES('NS1','SF','E1','2026-01-03')");
            // The Qimen reply uses a code field instead of E3's status. The call carries the
            // session key option SK, the trade's ManualNo M1 and the logistics id SF.
            JObject r = Up("TradeOrdersSend", "NS1", "{\"code\":\"1\",\"message\":\"ok\"}");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal("taobao.pos.salesorder.update", Sent[0]["method"]);
            Assert.Equal("SK", Sent[0]["session"]);
            Assert.Equal("M1", Sent[0]["orderBillCode"]);
            Assert.Equal("SF", Sent[0]["shippingCode"]);
            // The second run is refused as already pushed before any call is made, so Sent is
            // empty.
            r = Up("TradeOrdersSend", "NS1");
            Assert.Equal("单号已推送，跳过", (string)r["errorDesc"]);
            Assert.Empty(Sent);
        }

        [Fact]
        public void ECNetSaleSendBillCancelClosesByQimenOrSplitsWhenSomeLinesAreOutOfStock()
        {
            // With every line in stock (IsOutStock 0), the bill is closed through Qimen using the
            // trade's ManualNo.
            TestKit.Exec(Trade + SendBill + @"INSERT INTO ErpNetSaleSendBillDetail(SaleSendBillId,GoodsId,ColorId,SizeId,SpecId,Quantity,DiscountPrice,IsOutStock) VALUES('NS1',1,1,1,0,1,50,0)");
            JObject r = Up("ECNetSaleSendBillCancel", "NS1", "{\"code\":\"1\"}");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal("taobao.pos.update.wxorder", Sent[0]["method"]);
            Assert.Equal("M1", Sent[0]["orderCode"]);
            // Adding an out-of-stock colour 2 line, mapped to SKU2, turns the cancel into an E3
            // split. SKU2 appears in the first entry's split list, and the second order_goods
            // entry carries warehouse CK1.
            TestKit.Exec(@"INSERT INTO View_GYAPIBarCode(GoodsId,ColorId,SizeId,SpecId,BranchId,GYSku_code,GYItem_code,BarCode,PlatformType) VALUES(1,2,1,0,1,'SKU2','G1','B2','百胜E3');
                INSERT INTO ErpNetSaleSendBillDetail(SaleSendBillId,GoodsId,ColorId,SizeId,SpecId,Quantity,DiscountPrice,IsOutStock) VALUES('NS1',1,2,1,0,1,50,1)");
            AssertOk(Up("ECNetSaleSendBillCancel", "NS1"), "order.split.interface");
            Assert.Equal("SKU2", (string)Data()["order_goods"][0]["split_list"][0]["sku"]);
            Assert.Equal("CK1", (string)Data()["order_goods"][1]["fhck"]);
        }

        /// <summary>
        /// {0} is the return Type. The return unit is warehouse W1, with ReturnUnitType 0.
        /// </summary>
        const string Return = @"INSERT INTO ECReturn(ReturnId,TradeId,Type,ReturnUnitId,ReturnUnitType) VALUES('R1','T1',{0},'W1',0);
            INSERT INTO ECReturnDetail(ReturnId,GoodsId,ColorId,SizeId,SpecId,Quantity,DiscountPrice,UnitPrice) VALUES('R1',1,1,1,0,1,50,100);";

        [Fact]
        public void ECReturnOfTypeOneCancelsEachUnshippedE3Order()
        {
            TestKit.Exec(Trade + string.Format(Return, 1));
            // The first reply answers the order.detail.get lookup with two E3 orders. Only E1,
            // with shipping_status 0, is cancelled; E2, with 9, gets no request, so there are two
            // requests in all.
            JObject r = Up("ECReturn", "R1", "{\"status\":\"api-success\",\"data\":[{\"e3_order_sn\":\"E1\",\"shipping_status\":0},{\"e3_order_sn\":\"E2\",\"shipping_status\":9}]}", Ok);
            AssertOk(r, "order.cancel.delivery");
            Assert.Equal("order.detail.get", Sent[0]["serviceType"]);
            Assert.Equal(2, Sent.Count);
            Assert.Equal("E1", (string)Data(1)["order_sn"]);
        }

        [Fact]
        public void ECReturnOfAShippedOrderFails()
        {
            TestKit.Exec(Trade + string.Format(Return, 1));
            // Here data is a single object, not an array. shipping_status 7 makes the cancel fail
            // after just the lookup.
            JObject r = Up("ECReturn", "R1", "{\"status\":\"api-success\",\"data\":{\"e3_order_sn\":\"E1\",\"shipping_status\":7}}");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Contains("无法取消", (string)r["errorDesc"]);
            Assert.Single(Sent);
        }

        [Fact]
        public void ECReturnRefundAddsAReturnToTheMatchingE3Order()
        {
            TestKit.Exec(Trade + string.Format(Return, 2));
            // Type 2 goes from the same lookup to order.return.add on E1, with goods returned into
            // the warehouse mapped from ReturnUnitId W1.
            JObject r = Up("ECReturnRefund", "R1", "{\"status\":\"api-success\",\"data\":{\"e3_order_sn\":\"E1\"}}", Ok);
            AssertOk(r, "order.return.add");
            JToken ret = Data(1)[0];
            Assert.Equal("E1", (string)ret["order_sn"]);
            Assert.Equal("CK1", (string)ret["return_ck_code"]);
            Assert.Equal("SKU1", (string)ret["order_return_goods"][0]["sku"]);
        }

        // ---- downloads and pushed bills ----

        /// <summary>An E3 list reply: one page of pageSize 2 holding total bills, the items under listName.</summary>
        static string Page(string listName, int total, params string[] items) =>
            "{\"status\":\"api-success\",\"data\":{\"page\":{\"pageNo\":1,\"pageSize\":2,\"totalResult\":" + total + "},\"" + listName + "\":[" + string.Join(",", items) + "]}}";

        /// <summary>
        /// Downloads take no bill id and one reply page.
        /// </summary>
        static JObject Down(string module, string reply) => Run(new[] { reply }, "download", "Pritalia", module);

        static JObject Create(string module, string json, params string[] args)
        {
            // Pushed bills are read from a file and run through TestKit.Run directly, so no
            // platform is set up and Sent is left as it was.
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(file, json);
            return TestKit.Run(new[] { "create", "Pritalia", module, file }.Concat(args).ToArray());
        }

        /// <summary>
        /// Adds a coding rule with length 4 and value 0 for the given bill code, plus default
        /// workflow 7, which created bills take. OR IGNORE lets two Numbering blocks in one Exec
        /// both run.
        /// </summary>
        const string Numbering = @"INSERT INTO EntCodingRule(CodingCode,BranchId,Heard,CYMD,CYM,CY,Length,Value) VALUES('{0}',1,'{1}',0,0,0,4,0);
            INSERT OR IGNORE INTO EntWorkflow(WorkflowId,BranchId,WorkflowName) VALUES(7,1,'默认流程');";

        [Fact]
        public void WarehouseStockAllDownloadListsThePageAndWhetherMoreFollow()
        {
            // totalResult 3 against pageSize 2 on page 1 leaves another page, hence hasNext.
            // SalableQty comes from kysl 3, not sl 4.
            JObject r = Down("WarehouseStockAll", Page("stockListGet", 3, "{\"ckCode\":\"CK1\",\"sku\":\"SKU1\",\"sl\":4,\"kysl\":3}"));
            Assert.Equal("stock.list.get", Sent[0]["serviceType"]);
            JObject datas = JObject.Parse((string)r["Datas"]);
            Assert.True((bool)datas["hasNext"]);
            Assert.Equal("SKU1", (string)datas["WarehouseStockAll"][0]["Sku"]);
            Assert.Equal(3m, (decimal)datas["WarehouseStockAll"][0]["SalableQty"]);
        }

        [Fact]
        public void WarehouseStockAllCreateUpdatesOrAddsTheStockOfTheStockUnit()
        {
            // The stock unit option names CK1. SKU0 already has a row with qty 1, while SKU1 has
            // none but maps through barcode B1 to goods 1.
            TestKit.Exec(@"INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES(1,'E3库存单位','CK1');
                INSERT INTO GYAPIWarehouseStock(gywarehouse_code,gysku_code,WarehouseId,qty) VALUES('CK1','SKU0','W1',1);
                INSERT INTO GYAPIBarCode(GYSku_code,GYItem_code,BarCode) VALUES('SKU1','G1','B1'); INSERT INTO ErpBarCode(BarCode,GoodsId,ColorId,SizeId,SpecId) VALUES('B1',1,1,1,0)");
            // SKU1 adds a row at W1 with salable_qty 6, and SKU0 updates its row so qty becomes 2.
            // Ordered by sku, SKU0 is row 0. A push without sku returns errorCode -101.
            Assert.True((bool)Create("WarehouseStockAll", "{\"sku\":\"SKU1\",\"actual_number\":6}")["IsSuccess"]);
            Assert.True((bool)Create("WarehouseStockAll", "{\"sku\":\"SKU0\",\"actual_number\":2}")["IsSuccess"]);
            DataTable stock = TestKit.Query("SELECT gysku_code,qty,salable_qty,WarehouseId,GoodsId FROM GYAPIWarehouseStock ORDER BY gysku_code");
            Assert.Equal(2L, stock.Rows[0]["qty"]);
            Assert.Equal(6L, stock.Rows[1]["salable_qty"]);
            Assert.Equal("W1", stock.Rows[1]["WarehouseId"]);
            Assert.Equal("-101", (string)Create("WarehouseStockAll", "{\"actual_number\":2}")["errorCode"]);
        }

        /// <summary>
        /// Doubled braces come out of string.Format as literal braces; {0} is the note number djbh.
        /// </summary>
        const string ShopReturn = "{{\"djbh\":\"{0}\",\"zdrq\":1767312000,\"ck_code\":\"CK1\",\"kh_code\":\"KH1\",\"mx_list\":[{{\"sku\":\"SKU1\",\"sl\":2,\"dj\":80}}]}}";

        [Fact]
        public void ReceiptShopReturnDownloadMakesOneReceiptPerNoteAndNoneTheSecondTime()
        {
            // Customer C1's settlement account A1 is seeded with the AccountType value that
            // CreatCustomer assigns to downloaded accounts.
            TestKit.Exec(string.Format(Numbering, "ErpReceipt", "RC") + @"INSERT INTO ErpFnSettlementAccount(AccountId,AccountType) VALUES('A1','自营');
                INSERT INTO ErpCustomer(CustomerId,AccountId) VALUES('C1','A1')");
            string reply = Page("pfthdListGet", 2, string.Format(ShopReturn, "T1"), string.Format(ShopReturn, "T2"));
            JObject r = Down("ReceiptShopReturn", reply);
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            // The kh_code field of the list request is the fixed value asserted here, not the
            // mapped KH1.
            Assert.Equal("CGE082", (string)JObject.Parse(Sent[0]["data"])["kh_code"]);
            DataTable receipts = TestKit.Query("SELECT ReceiptId,ManualNo,Type,WorkflowId,CustomerId,WarehouseId FROM ErpReceipt ORDER BY ManualNo");
            Assert.Equal(2, receipts.Rows.Count);
            // Each note becomes a Type 4 receipt at W1, mapped back from ck_code CK1, holding the
            // note's 2 pieces.
            Assert.Equal(4L, receipts.Rows[0]["Type"]);
            Assert.Equal("W1", receipts.Rows[0]["WarehouseId"]);
            Assert.Equal(2m, System.Convert.ToDecimal(TestKit.Query("SELECT Quantity FROM ErpReceiptGoodsDetail").Rows[0][0]));
            Assert.Equal("ErpReceipt_4", TestKit.Query("SELECT BillType FROM GYAPIBillDownloadLog WHERE ModuleCode='T1'").Rows[0][0]);
            // A second download of the same page creates no receipt. T1's log row stays successful
            // and points at the first receipt id.
            Down("ReceiptShopReturn", reply);
            Assert.Equal(2L, TestKit.Query("SELECT COUNT(1) FROM ErpReceipt").Rows[0][0]);
            DataTable log = TestKit.Query("SELECT IsSuccee,BillId FROM GYAPIBillDownloadLog WHERE ModuleCode='T1'");
            Assert.Equal(1L, log.Rows[0]["IsSuccee"]);
            Assert.Equal(receipts.Rows[0]["ReceiptId"], log.Rows[0]["BillId"]);
        }

        [Fact]
        public void ADownloadedNoteThatFailsIsReportedAsAnErrorBillAndTheOthersGoOn()
        {
            TestKit.Exec(string.Format(Numbering, "ErpReceipt", "RC"));
            // T1's sku is replaced with one that has no mapping, so T1 fails while T2 is still
            // created.
            JObject r = Down("ReceiptShopReturn", Page("pfthdListGet", 2, string.Format(ShopReturn, "T1").Replace("SKU1", "NOPE"), string.Format(ShopReturn, "T2")));
            JArray bills = (JArray)JObject.Parse((string)r["Datas"])["BillData"];
            // A failed note comes back as an ErrorBill whose billId holds the message, which is
            // also logged with IsSuccee 0. The good note's billType is ErpReceipt3, unlike the
            // logged ErpReceipt_4 above.
            Assert.Equal("ErrorBill", (string)bills[0]["billType"]);
            Assert.Equal("找不到SKUNOPE对应商品信息", (string)bills[0]["billId"]);
            Assert.Equal("ErpReceipt3", (string)bills[1]["billType"]);
            Assert.Equal("T2", TestKit.Query("SELECT ManualNo FROM ErpReceipt").Rows[0][0]);
            Assert.Equal("找不到SKUNOPE对应商品信息", TestKit.Query("SELECT ExceptionMsg FROM GYAPIBillDownloadLog WHERE ModuleCode='T1' AND IsSuccee=0").Rows[0][0]);
        }

        /// <summary>
        /// {0} is the order_sn and is also part of shipping_sn; {1} is the deal_code.
        /// </summary>
        const string Order = "{{\"order_sn\":\"{0}\",\"deal_code\":\"{1}\",\"receiver_mobile\":\"13900000000\",\"receiver_tel\":\"0571-1\",\"order_status\":5,\"fhck\":\"CK1\",\"shipping_code\":\"SF\",\"shipping_sn\":\"E{0}\",\"shipping_time_fh\":\"2026-01-03T10:00:00\",\"orderDetailGets\":[{{\"sku\":\"SKU1\",\"goods_sn\":\"G1\",\"goods_number\":\"2\",\"goods_price\":\"50\"}}]}}";

        [Fact]
        public void TradeDeliverysDownloadMakesASaleBillForAKnownTradeAndADeliveryOtherwise()
        {
            // Trade T1 has ManualNo M1, so the order (M1, T1) belongs to it, while (O2, X2)
            // matches no trade.
            TestKit.Exec(string.Format(Numbering, "ErpNetSaleSendBill", "NS") + Trade + "INSERT INTO ECTradeDetail(TradeId,GoodsId,ColorId,SizeId,SpecId,Quantity,DiscountPrice,RetailPrice) VALUES('T1',1,1,1,0,2,50,100)");
            string reply = Page("orderListGets", 2, string.Format(Order, "M1", "T1"), string.Format(Order, "O2", "X2"));
            JObject r = Down("TradeDeliverys", reply);
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            // The list request is sent with not_decrypt set to 1.
            Assert.Equal("1", JObject.Parse(Sent[0]["data"])["not_decrypt"].ToString());
            // The known trade yields one sale bill from W1 with 2 pieces. The unknown order is
            // stored in GYAPIDelivery with its deal code as platform_code, plus one detail row.
            DataTable bill = TestKit.Query("SELECT SaleSendBillId,TradeId,SendWarehouseId,ExpressNo,TradeFrom FROM ErpNetSaleSendBill");
            Assert.Single(bill.Rows);
            Assert.Equal("W1", bill.Rows[0]["SendWarehouseId"]);
            Assert.Equal(2m, System.Convert.ToDecimal(TestKit.Query("SELECT Quantity FROM ErpNetSaleSendBillDetail").Rows[0][0]));
            Assert.Equal("X2,13900000000", string.Join(",", TestKit.Query("SELECT platform_code,receiver_mobile FROM GYAPIDelivery WHERE dcode='O2'").Rows[0].ItemArray));
            Assert.Equal(1L, TestKit.Query("SELECT COUNT(1) FROM GYAPITradeDeliveryDetail WHERE dCode='O2'").Rows[0][0]);
            Assert.Equal(bill.Rows[0]["SaleSendBillId"], TestKit.Query("SELECT BillId FROM GYAPIBillDownloadLog WHERE ModuleCode='M1'").Rows[0][0]);
            // the sale bill still waits to be shipped: a second run creates nothing and closes both log rows
            Down("TradeDeliverys", reply);
            Assert.Equal(1L, TestKit.Query("SELECT COUNT(1) FROM GYAPIDelivery").Rows[0][0]);
            Assert.Equal(1L, TestKit.Query("SELECT COUNT(1) FROM ErpNetSaleSendBill").Rows[0][0]);
            Assert.Equal(2L, TestKit.Query("SELECT SUM(IsSuccee) FROM GYAPIBillDownloadLog").Rows[0][0]);
        }

        const string ReturnNote = "{{\"return_order_sn\":\"{0}\",\"refund_deal_code\":\"{1}\",\"return_order_status\":10,\"fhck\":\"CK1\",\"orderDetailGets\":[{{\"sku\":\"SKU1\",\"goods_sn\":\"G1\",\"goods_number\":\"1\",\"share_price\":\"45\"}}]}}";

        [Fact]
        public void TradeReturnDownloadRemarksAKnownReturnAndRecordsOthersOnce()
        {
            // Only return R1, of type 2 for T1, exists; no trade row is needed for it to be found.
            TestKit.Exec(string.Format(Return, 2));
            string reply = Page("orderListGets", 2, string.Format(ReturnNote, "RN1", "T1"), string.Format(ReturnNote, "RN2", "X2"));
            JObject r = Down("TradeReturn", reply);
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal("return_list_get", Sent[0]["serviceType"]);
            // RN1's refund_deal_code T1 leads to R1, whose remark gains the return number. RN2,
            // with X2, goes to GYAPIElectricityReturn, with its amount of 45 taken from
            // share_price.
            Assert.Contains("退货单号:RN1", (string)TestKit.Query("SELECT Remark FROM ECReturn WHERE ReturnId='R1'").Rows[0][0]);
            DataTable ret = TestKit.Query("SELECT code,platform_code,warehousein_code FROM GYAPIElectricityReturn");
            Assert.Single(ret.Rows);
            Assert.Equal("X2", ret.Rows[0]["platform_code"]);
            Assert.Equal(45m, System.Convert.ToDecimal(TestKit.Query("SELECT amount FROM GYAPIElectricityReturnItem WHERE code='RN2'").Rows[0][0]));
            Assert.Equal("ECReturn", TestKit.Query("SELECT BillType FROM GYAPIBillDownloadLog WHERE ModuleCode='RN1'").Rows[0][0]);
            // Rerunning adds no second GYAPIElectricityReturn and no third log row.
            Down("TradeReturn", reply);
            Assert.Single(TestKit.Query("SELECT 1 FROM GYAPIElectricityReturn").Rows);
            Assert.Equal(2L, TestKit.Query("SELECT COUNT(1) FROM GYAPIBillDownloadLog").Rows[0][0]);
        }

        const string Pfxhd = "{{\"djbh\":\"{0}\",\"rq\":1767312000,\"ck_code\":\"CK1\",\"kh_code\":\"{1}\",\"mx_list\":[{{\"sku\":\"SKU1\",\"sl\":3,\"dj\":70}}]}}";

        [Fact]
        public void WareDeliveryDownloadMakesDeliveriesForTheBranchsCustomersOnly()
        {
            // KH9 maps to C9 in branch 9, so note P3 is skipped for branch 1 and only P1 and P2
            // become deliveries.
            TestKit.Exec(string.Format(Numbering, "ErpDelivery", "DE") + "INSERT INTO GYAPICustomer(GYCode,CustomerId,BranchId) VALUES('KH9','C9',9)");
            string reply = Page("pfxhdListGet", 3, string.Format(Pfxhd, "P1", "KH1"), string.Format(Pfxhd, "P2", "KH1"), string.Format(Pfxhd, "P3", "KH9"));
            JObject r = Down("WareDelivery", reply);
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal("pfxhd.list.get", Sent[0]["serviceType"]);
            DataTable d = TestKit.Query("SELECT DeliveryID,ManualNo,CustomerId,WarehouseId,DeliveryDate,WorkflowId FROM ErpDelivery ORDER BY ManualNo");
            Assert.Equal(new object[] { "P1", "P2" }, d.Rows.Cast<DataRow>().Select(x => x["ManualNo"]).ToArray());
            Assert.Equal(7L, d.Rows[0]["WorkflowId"]);
            Assert.Equal(3m, System.Convert.ToDecimal(TestKit.Query("SELECT Quantity FROM ErpDeliveryGoodsDetail").Rows[0][0]));
            // DeliveryDate is the local date of the rq seconds.
            Assert.Equal(System.DateTimeOffset.FromUnixTimeSeconds(1767312000).LocalDateTime.Date, System.Convert.ToDateTime(d.Rows[0]["DeliveryDate"]));
            // The second run finds both notes already logged and adds no delivery.
            Down("WareDelivery", reply);
            Assert.Equal(2L, TestKit.Query("SELECT COUNT(1) FROM ErpDelivery").Rows[0][0]);
            Assert.Equal(d.Rows[0]["DeliveryID"], TestKit.Query("SELECT BillId FROM GYAPIBillDownloadLog WHERE ModuleCode='P1' AND IsSuccee=1").Rows[0][0]);
        }

        /// <summary>
        /// shopCode is the sending unit, mapped to W1, and lyzd_dm is the customer, mapped to C1.
        /// </summary>
        const string WebOrder = "{\"orderBillCode\":\"WB1\",\"orderWebCod\":\"WB1\",\"shopCode\":\"CK1\",\"lyzd_dm\":\"KH1\",\"creationDate\":\"2026-01-02 10:00:00\",\"billTime\":\"2026-01-02 10:05:00\","
            + "\"name\":\"Ann\",\"phone\":\"13800000000\",\"realMoney\":\"100\",\"item\":[{\"skuCode\":\"SKU1\",\"quantity\":\"2\",\"price\":\"50\",\"referencePrice\":\"100\"}]}";

        [Fact]
        public void TradeOrdersPushedWebOrderMakesTradeVipAndSaleBillOnce()
        {
            // Sets up numbering for both trades and sale bills, plus a default VIP grade for the
            // VIP created from the phone.
            TestKit.Exec(string.Format(Numbering, "ECTrade", "P") + string.Format(Numbering, "ErpNetSaleSendBill", "NS") + "INSERT INTO ErpVIPGradeStrategy(VipGrade,IsDefault) VALUES('Gold',1)");
            JObject r = Create("TradeOrders", WebOrder, "BranchId=1");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            DataTable trade = TestKit.Query("SELECT TradeId,CustomerId,VIPNo,TotalAmount FROM ECTrade WHERE PlatformCode='WB1'");
            // Under these rules, the first trade number is D0001.
            Assert.Equal("D0001", trade.Rows[0]["TradeId"]);
            Assert.Equal("C1", trade.Rows[0]["CustomerId"]);
            Assert.Equal(trade.Rows[0]["VIPNo"], TestKit.Query("SELECT VIPNo FROM ErpVIP WHERE Tel1='13800000000'").Rows[0][0]);
            DataTable bill = TestKit.Query("SELECT SaleSendBillId,SendWarehouseId,TradeId FROM ErpNetSaleSendBill WHERE ManualNo='WB1'");
            Assert.Equal("W1", bill.Rows[0]["SendWarehouseId"]);
            Assert.Equal(2m, System.Convert.ToDecimal(TestKit.Query("SELECT Quantity FROM ErpNetSaleSendBillDetail").Rows[0][0]));
            DataTable log = TestKit.Query("SELECT IsSuccee,BillType,BillId FROM GYAPIBillDownloadLog WHERE ModuleCode='WB1'");
            Assert.Equal(1L, log.Rows[0]["IsSuccee"]);
            Assert.Equal(bill.Rows[0]["SaleSendBillId"], log.Rows[0]["BillId"]);
            // Repeating WB1 is refused with the already-generated message and leaves one sale
            // bill. WB2 succeeds but reuses the VIP with the same phone.
            Assert.Equal("单据已生成，请检查数据", (string)Create("TradeOrders", WebOrder, "BranchId=1")["errorDesc"]);
            Assert.Single(TestKit.Query("SELECT 1 FROM ErpNetSaleSendBill").Rows);
            Assert.True((bool)Create("TradeOrders", WebOrder.Replace("WB1", "WB2"), "BranchId=1")["IsSuccess"]);
            Assert.Single(TestKit.Query("SELECT 1 FROM ErpVIP").Rows);
        }

        [Fact]
        public void TradeOrdersPushedWithAnUnknownSenderFailsAndKeepsTheMessage()
        {
            // An unknown shopCode fails with a message naming it, logged under the order code, and
            // no trade is written.
            JObject r = Create("TradeOrders", WebOrder.Replace("\"CK1\"", "\"NOPE\""), "BranchId=1");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal("找不到对应的发货单位：NOPE", (string)r["errorDesc"]);
            DataTable log = TestKit.Query("SELECT IsSuccee,ExceptionMsg FROM GYAPIBillDownloadLog WHERE ModuleCode='WB1'");
            Assert.Equal("找不到对应的发货单位：NOPE", log.Rows[0]["ExceptionMsg"]);
            Assert.Empty(TestKit.Query("SELECT 1 FROM ECTrade").Rows);
        }

        [Fact]
        public void ECNetSaleSendBillCancelPushClosesTheOpenTradeAndSaleBill()
        {
            TestKit.Exec(Trade + SendBill);
            // Status 1 is refused. Status 3 closes the trade and its waiting sale bill, and
            // returns the bill id as code.
            Assert.False((bool)Create("ECNetSaleSendBillCancel", "{\"orderBillCode\":\"M1\",\"status\":\"1\"}")["IsSuccess"]);
            JObject r = Create("ECNetSaleSendBillCancel", "{\"orderBillCode\":\"M1\",\"status\":\"3\"}");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal("NS1", (string)r["code"]);
            Assert.Equal("TRADE_CLOSED", TestKit.Query("SELECT Status FROM ECTrade").Rows[0][0]);
            Assert.Equal("TRADE_CLOSED", TestKit.Query("SELECT Status FROM ErpNetSaleSendBill").Rows[0][0]);
            DataTable log = TestKit.Query("SELECT IsSuccee,BillType,BillId FROM GYAPIBillDownloadLog WHERE ModuleCode='M1'");
            Assert.Equal("ErpNetSaleSendBill", log.Rows[0]["BillType"]);
            Assert.Equal("NS1", log.Rows[0]["BillId"]);
        }

        [Fact]
        public void ECNetSaleSendBillCancelRefusesAShippedBill()
        {
            // A shipped bill blocks the cancel, logs the reason and leaves the trade open.
            TestKit.Exec(Trade + SendBill + "UPDATE ErpNetSaleSendBill SET Status='WAIT_BUYER_CONFIRM_GOODS'");
            JObject r = Create("ECNetSaleSendBillCancel", "{\"orderBillCode\":\"M1\",\"status\":\"3\"}");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal("单据已发货", TestKit.Query("SELECT ExceptionMsg FROM GYAPIBillDownloadLog").Rows[0][0]);
            Assert.Equal("WAIT_SELLER_SEND_GOODS", TestKit.Query("SELECT Status FROM ECTrade").Rows[0][0]);
        }

        [Fact]
        public void ECNetSaleSendBillCancelClosesNothingWhenALaterBillIsShipped()
        {
            // NS2, on the same trade, is already shipped, so the cancel fails and both NS1 and the
            // trade keep their waiting status: every bill of the trade is checked.
            TestKit.Exec(Trade + SendBill + "INSERT INTO ErpNetSaleSendBill(SaleSendBillId,TradeId,ManualNo,CustomerId,SendWarehouseId,BranchId,Status) VALUES('NS2','T1','M1','C1','W1',1,'WAIT_BUYER_CONFIRM_GOODS');");
            Assert.False((bool)Create("ECNetSaleSendBillCancel", "{\"orderBillCode\":\"M1\",\"status\":\"3\"}")["IsSuccess"]);
            Assert.Equal("WAIT_SELLER_SEND_GOODS", TestKit.Query("SELECT Status FROM ErpNetSaleSendBill WHERE SaleSendBillId = 'NS1'").Rows[0][0]);
            Assert.Equal("WAIT_SELLER_SEND_GOODS", TestKit.Query("SELECT Status FROM ECTrade").Rows[0][0]);
        }
    }
}
