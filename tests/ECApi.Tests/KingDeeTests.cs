/*
 * Drives the command-line host through KingDee upload and download runs against a local fake
 * gateway, then checks the JSON requests the fake received and the rows left in the test database.
 * Each test starts from a fresh database seeded with shared options and master data. It points the
 * host at the fake through an environment variable and scripts the fake's replies to match the
 * order of calls the host is expected to make. Helpers unwrap the nested request bodies so
 * assertions can reach the bill model, and build reply envelopes for saves, plain successes and
 * refusals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ECApi.Tests
{
    /// <summary>001 KingDee: the uploads and the purchase order download, run through the host against the gateway stand-in.</summary>
    public class KingDeeTests
    {
        /// <summary>
        /// Branch 1 options for every organisation, the settlement currency and the department,
        /// plus one goods item with one colour, size and spec, a supplier, a default warehouse and
        /// a customer. The bill rows in each test refer to these ids: GoodsId 1, ColorId 1, SizeId
        /// 1, SpecId 1, S1, W1 and C1. The goods carry two units, Unit 件 and CustomItem1 箱, which
        /// the InStock test tells apart.
        /// </summary>
        const string Seed = @"
INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES (1,'退料组织','100'),(1,'需求组织','100'),(1,'采购组织','100'),(1,'结算组织','100'),(1,'结算币别','PRE001'),(1,'收料组织','100'),(1,'销售组织','100'),(1,'发货组织','100'),(1,'库存组织','100'),(1,'部门','BM01');
INSERT INTO ErpGoods(GoodsId,GoodsNo,Unit,UnitPrice,CustomItem1) VALUES (1,'G001','件',100,'箱');
INSERT INTO ErpGoodsColor(GoodsId,ColorId,ColorCode) VALUES (1,1,'01');
INSERT INTO ErpGoodsSize(GoodsId,SizeId,Size) VALUES (1,1,'M');
INSERT INTO ErpGoodsSpec(GoodsId,SpecId,SpecName) VALUES (1,1,'0');
INSERT INTO ErpSupply(SupplyId,SupplyCode) VALUES ('S1','SUP1');
INSERT INTO ErpWarehouse(WarehouseId,WarehouseCode,IsDefault) VALUES ('W1','WH1',1);
INSERT INTO ErpCustomer(CustomerId,CustomerCode) VALUES ('C1','CUS1');";
        /// <summary>
        /// A cached token row of type KingDeeApiCertificate. Uploads seeded with it go straight to
        /// Save, as their three-request counts show. The Alnotec test leaves it out and so sees a
        /// security/token call first.
        /// </summary>
        const string Token = "INSERT INTO ErpApiToken(LicenseId,AppKey,SecretKey,exp,Token,ApiType) VALUES ('L','K','S',2000000000,'TK','KingDeeApiCertificate')";

        /// <summary>
        /// Gateway reply envelope. RspBody is itself a JSON string, so the host has to parse the
        /// reply twice.
        /// </summary>
        static string Ok(string rspBody) => new JObject { ["IsError"] = false, ["ErrCode"] = "", ["ErrMsg"] = "", ["RspBody"] = rspBody }.ToString();
        /// <summary>
        /// Save reply carrying the bill number. The tests expect this number as the result code and
        /// as the Numbers of the later Submit, Audit or Delete call.
        /// </summary>
        static string Saved(string number) => Ok("{\"Result\":{\"ResponseStatus\":{\"IsSuccess\":true,\"SuccessEntitys\":[{\"Number\":\"" + number + "\"}]}}}");
        /// <summary>
        /// Success with no entities, used to answer Submit, Audit and Delete.
        /// </summary>
        static readonly string Done = Ok("{\"Result\":{\"ResponseStatus\":{\"IsSuccess\":true}}}");

        /// <summary>
        /// Runs the host in-process against the fake. The finally clears the URL so a later run
        /// cannot reach a fake that has already been disposed.
        /// </summary>
        static JObject Run(FakePlatform fake, params string[] args)
        {
            Environment.SetEnvironmentVariable("ECAPI_PLATFORM_URL", fake.Url);
            try { return TestKit.Run(args); }
            finally { Environment.SetEnvironmentVariable("ECAPI_PLATFORM_URL", null); }
        }

        /// <summary>
        /// The recorded request's body is the envelope holding Method, Token and ReqBody.
        /// </summary>
        static JObject Envelope(JObject request) => JObject.Parse((string)request["body"]);
        static string Method(JObject request) => (string)Envelope(request)["Method"];
        /// <summary>
        /// Three levels of parsing: the envelope, then ReqBody as a JSON string, then its ReqJson
        /// field, which is JSON again.
        /// </summary>
        static JObject Param(JObject request) => JObject.Parse((string)JObject.Parse((string)Envelope(request)["ReqBody"])["ReqJson"]);

        /// <summary>
        /// Shared setup for uploads. It builds a fresh database, runs the given bill rows after the
        /// seed and token, and performs one upload for branch 1. It returns every request the fake
        /// saw and passes the host's answer out through result.
        /// </summary>
        static List<JObject> Upload(string module, string billId, string rows, out JObject result, params string[] replies)
        {
            TestKit.NewDb();
            // The token comes before the rows, so none of these uploads requests a new token; the
            // ";" ends the token INSERT.
            TestKit.Exec(Seed + Token + ";" + rows);
            using (var fake = new FakePlatform(replies))
            {
                // The result is taken while the fake is still alive; the request list is returned
                // before disposal.
                result = Run(fake, "upload", "KingDee", module, billId, "BranchId=1");
                return fake.Requests;
            }
        }

        [Fact]
        public void Alnotec_GetsAToken_ThenSavesSubmitsAndAuditsThePurchaseReturn()
        {
            // The seed has no token row, which forces the token fetch asserted below.
            TestKit.NewDb();
            TestKit.Exec(Seed + @"
INSERT INTO ErpPurchaseReturn(PurchaseReturnId,SupplyId,WarehouseId,PurchaseReturnDate,Remark) VALUES ('PR1','S1','W1','2026-12-01','r');
INSERT INTO ErpPurchaseReturnGoods(PurchaseReturnGoodsId,PurchaseReturnId,GoodsId,Price) VALUES ('PR1-1','PR1',1,50);
INSERT INTO ErpPurchaseReturnGoodsDetail(PurchaseReturnGoodsId,ColorId,SizeId,SpecId,Quantity) VALUES ('PR1-1',1,1,1,2);");
            // Replies in call order: the token reply with TK2, then Save, Submit and Audit.
            using (var fake = new FakePlatform(Ok("{\"exp\":2000000000,\"Token\":\"TK2\"}"), Saved("TL1"), Done, Done))
            {
                JObject result = Run(fake, "upload", "KingDee", "Alnotec", "PR1", "BranchId=1");
                var reqs = fake.Requests;

                Assert.True((bool)result["IsSuccess"]);
                Assert.Equal("TL1", (string)result["code"]);
                Assert.Equal(4, reqs.Count);
                Assert.Equal("/api/gateway/service", (string)reqs[0]["path"]);
                Assert.Equal("security/token", Method(reqs[0]));
                Assert.Equal("kingdee/bill/doaction?FormId=PUR_ALNOTEC&Action=Save", Method(reqs[1]));
                // The Save must carry the token just fetched, not a stale one.
                Assert.Equal("TK2", (string)Envelope(reqs[1])["Token"]);
                JObject model = (JObject)Param(reqs[1])["Model"];
                Assert.Equal("SUP1", (string)model["FSupplierID"]["FNumber"]);
                // The source bill id travels in F_ZXJ_TEXT.
                Assert.Equal("PR1", (string)model["F_ZXJ_TEXT"]);
                JToken entry = model["FPurAlnotecEntry"][0];
                Assert.Equal("G001", (string)entry["FMaterialId"]["FNumber"]);
                Assert.Equal("件", (string)entry["FUnitID"]["FNumber"]);
                // The quantity comes from the detail row (2), not from the goods row.
                Assert.Equal(2m, (decimal)entry["FRMREALQTY"]);
                Assert.Equal("WH1", (string)entry["FStockId"]["FNumber"]);
                Assert.Equal("kingdee/bill/doaction?FormId=PUR_ALNOTEC&Action=Submit", Method(reqs[2]));
                Assert.Equal("TL1", (string)Param(reqs[2])["Numbers"][0]);
                Assert.Equal("kingdee/bill/doaction?FormId=PUR_ALNOTEC&Action=Audit", Method(reqs[3]));
            }
            // The fetched token replaces the cached one in ErpApiToken.
            Assert.Equal("TK2", TestKit.Query("SELECT Token FROM ErpApiToken WHERE ApiType='KingDeeApiCertificate'").Rows[0][0]);
            // Four requests but three successful log rows for branch 1.
            Assert.Equal(3, Convert.ToInt32(TestKit.Query("SELECT COUNT(*) FROM GYAPILog WHERE IsSuccee=1 AND BranchId=1").Rows[0][0]));
        }

        /// <summary>
        /// One receipt with three pieces at price 60; the InStock and ReturnStock tests both use
        /// it.
        /// </summary>
        const string Receipt = @"
INSERT INTO ErpReceipt(ReceiptId,SupplyId,CustomerId,WarehouseId,ReceiptDate) VALUES ('R1','S1','C1','W1','2026-12-01');
INSERT INTO ErpReceiptGoods(ReceiptGoodsId,ReceiptId,GoodsId,Price) VALUES ('R1-1','R1',1,60);
INSERT INTO ErpReceiptGoodsDetail(ReceiptGoodsId,ColorId,SizeId,SpecId,Quantity) VALUES ('R1-1',1,1,1,3);";

        [Fact]
        public void InStock_SavesThePurchaseInboundInTheOtherUnit()
        {
            // With a 其他单位 public attribute present, the entry unit becomes the goods' CustomItem1
            // (箱). The base Unit (件) moves to FRemainInStockUnitId.
            var reqs = Upload("InStock", "R1", Receipt + "INSERT INTO ErpBaseGoodsPublicAttribute(BranchId,AttributeName,ViewOrder) VALUES (1,'其他单位',1);",
                out JObject result, Saved("RK1"), Done, Done);

            Assert.True((bool)result["IsSuccess"]);
            Assert.Equal("RK1", (string)result["code"]);
            // Splitting on "Action=" leaves only the action name of each call.
            Assert.Equal(new[] { "Save", "Submit", "Audit" }, reqs.Select(r => Method(r).Split("Action=")[1]));
            Assert.StartsWith("kingdee/bill/doaction?FormId=STK_InStock&", Method(reqs[0]));
            JToken entry = Param(reqs[0])["Model"]["FInStockEntry"][0];
            Assert.Equal("箱", (string)entry["FUnitID"]["FNumber"]);
            Assert.Equal("件", (string)entry["FRemainInStockUnitId"]["FNumber"]);
            Assert.Equal(3m, (decimal)entry["FRealQty"]);
            // The colour code 01 goes into the first auxiliary flex value.
            Assert.Equal("01", (string)entry["FAuxPropId"]["FMaterialAuxFlexValue1"]["FNumber"]);
        }

        [Fact]
        public void OutStock_SavesTheSalesOutboundWithItsExpressNumber()
        {
            // The freight row is linked by DeliveryId and supplies the express number EX1 for the
            // trace entry.
            var reqs = Upload("OutStock", "D1", @"
INSERT INTO ErpDelivery(DeliveryID,CustomerId,WarehouseId,DeliveryDate) VALUES ('D1','C1','W1','2026-12-01');
INSERT INTO ErpDeliveryGoods(DeliveryGoodsID,DeliveryID,GoodsId,Price) VALUES ('D1-1','D1',1,70);
INSERT INTO ErpDeliveryGoodsDetail(DeliveryGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES ('D1-1',1,1,1,4);
INSERT INTO ErpFreight(FreightId,DeliveryId,ExpressNo) VALUES ('F1','D1','EX1');", out JObject result, Saved("XS1"), Done, Done);

            Assert.True((bool)result["IsSuccess"]);
            Assert.Equal("XS1", (string)result["code"]);
            Assert.Equal(3, reqs.Count);
            JObject model = (JObject)Param(reqs[0])["Model"];
            Assert.Equal("CUS1", (string)model["FCustomerID"]["FNumber"]);
            Assert.Equal("EX1", (string)model["FOutStockTrace"][0]["FCarryBillNo"]);
            Assert.Equal(4m, (decimal)model["FEntity"][0]["FRealQty"]);
            Assert.Equal("kingdee/bill/doaction?FormId=SAL_OUTSTOCK&Action=Audit", Method(reqs[2]));
        }

        [Fact]
        public void ReturnStock_SavesTheSalesReturn()
        {
            var reqs = Upload("ReturnStock", "R1", Receipt, out JObject result, Saved("TH1"), Done, Done);

            Assert.True((bool)result["IsSuccess"]);
            Assert.Equal("TH1", (string)result["code"]);
            Assert.StartsWith("kingdee/bill/doaction?FormId=SAL_RETURNSTOCK&Action=Save", Method(reqs[0]));
            JObject model = (JObject)Param(reqs[0])["Model"];
            Assert.Equal("CUS1", (string)model["FRetcustId"]["FNumber"]);
            // The return type is a fixed code, and the entry delivery date is sent as a plain date
            // string without a time.
            Assert.Equal("THLX01_SYS", (string)model["FEntity"][0]["FReturnType"]["FNumber"]);
            Assert.Equal("2026-12-01", (string)model["FEntity"][0]["FDeliveryDate"]);
            Assert.Equal(3, reqs.Count);
        }

        [Fact]
        public void ReturnStock_WhenTheSubmitIsRefused_FailsWithoutAuditing()
        {
            // The envelope still says IsError false; the refusal lives only in ResponseStatus.
            string refused = Ok("{\"Result\":{\"ResponseStatus\":{\"IsSuccess\":false,\"Errors\":[{\"Message\":\"未提交\"}]}}}");
            var reqs = Upload("ReturnStock", "R1", Receipt, out JObject result, Saved("TH1"), refused);

            Assert.False((bool)result["IsSuccess"]);
            // The result keeps the saved number even though the upload as a whole failed.
            Assert.Equal("TH1", (string)result["code"]);
            Assert.Contains("未提交", (string)result["errorDesc"]);
            // Save and Submit only: a refused Submit stops the sequence before Audit.
            Assert.Equal(2, reqs.Count);
        }

        /// <summary>
        /// One bill with a gain line (+2) and a loss line (−1), so the upload has to split it into
        /// two documents.
        /// </summary>
        const string Adjust = @"
INSERT INTO ErpStockAdjust(StockAdjustID,WarehouseId,AdjustDate) VALUES ('A1','W1','2026-12-01');
INSERT INTO ErpStockAdjustGoods(StockAdjustGoodsID,StockAdjustID,GoodsId,UnitPrice,Quantity) VALUES ('A1-1','A1',1,100,2),('A1-2','A1',1,100,-1);
INSERT INTO ErpStockAdjustGoodsDetail(StockAdjustGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES ('A1-1',1,1,1,2),('A1-2',1,1,1,-1);";

        [Fact]
        public void WarehouseStockAdjust_SavesAReceiptForGainsAndAnIssueForLosses()
        {
            // Two Save replies followed by four Done for the two Submit/Audit pairs.
            var reqs = Upload("WarehouseStockAdjust", "A1", Adjust, out JObject result, Saved("QR1"), Saved("QC1"), Done, Done, Done, Done);

            Assert.True((bool)result["IsSuccess"]);
            // Both saved numbers are joined by a comma in the receipt-then-issue order.
            Assert.Equal("QR1,QC1", (string)result["code"]);
            // Both bills are saved before either is submitted. The receipt is then submitted and
            // audited before the issue.
            Assert.Equal(new[] { "STK_MISCELLANEOUS&Action=Save", "STK_MisDelivery&Action=Save", "STK_MISCELLANEOUS&Action=Submit",
                "STK_MISCELLANEOUS&Action=Audit", "STK_MisDelivery&Action=Submit", "STK_MisDelivery&Action=Audit" },
                reqs.Select(r => Method(r).Split("FormId=")[1]));
            Assert.Equal(2m, (decimal)Param(reqs[0])["Model"]["FEntity"][0]["FQty"]);
            // The loss line of −1 is sent to the issue as a positive 1.
            Assert.Equal(1m, (decimal)Param(reqs[1])["Model"]["FEntity"][0]["FQty"]);
            // The department comes from the 部门 option.
            Assert.Equal("BM01", (string)Param(reqs[1])["Model"]["FDeptId"]["FNumber"]);
        }

        [Fact]
        public void WarehouseStockAdjust_WhenOneSaveFails_DeletesTheSavedOne()
        {
            string refused = Ok("{\"Result\":{\"ResponseStatus\":{\"IsSuccess\":false,\"Errors\":[{\"Message\":\"库存不足\"}]}}}");
            // The third reply answers the rollback Delete.
            var reqs = Upload("WarehouseStockAdjust", "A1", Adjust, out JObject result, Saved("QR1"), refused, Done);

            Assert.False((bool)result["IsSuccess"]);
            Assert.Contains("库存不足", (string)result["errorDesc"]);
            Assert.Equal(3, reqs.Count);
            // A refused second Save deletes the receipt already saved, using its number QR1.
            Assert.Equal("kingdee/bill/doaction?FormId=STK_MISCELLANEOUS&Action=Delete", Method(reqs[2]));
            Assert.Equal("QR1", (string)Param(reqs[2])["Numbers"][0]);
        }

        [Fact]
        public void Upload_WithoutAnOrganisationOption_AnswersAndSendsNothing()
        {
            // Removing the receiving-organisation option after seeding makes validation fail
            // before any call is made.
            var reqs = Upload("InStock", "R1", Receipt + "DELETE FROM GYAPIOption WHERE Name='收料组织';", out JObject result);

            Assert.False((bool)result["IsSuccess"]);
            Assert.Equal("收料组织不能为空,请到API参数设置", (string)result["errorDesc"]);
            Assert.Empty(reqs);
        }

        /// <summary>
        /// One query row: the first value is the FID later sent to View, the second is the bill
        /// number.
        /// </summary>
        static string Query(string billNo) => Ok("[[\"100\",\"" + billNo + "\"]]");
        /// <summary>
        /// A purchase order with one line, price 80 and quantity 5. Its auxiliary values F100001
        /// and F100002 line up with MaterialAuxPty ids 100001 (颜色) and 100002 (尺码). The test
        /// expects them to resolve to the seeded ColorId 1 and SizeId 1.
        /// </summary>
        static string View(string supplier) => Ok(@"{""Result"":{""ResponseStatus"":{""IsSuccess"":true},""Result"":{""SupplierId"":{""Number"":""" + supplier + @"""},
""Date"":""2026-12-01T00:00:00"",""BillNo"":""PO1"",""ChangeReason"":""r"",""POOrderEntry"":[{""AuxPropId"":{""F100001"":{""FNumber"":""01""},""F100002"":{""FNumber"":""M""}},
""MaterialId"":{""Number"":""G001"",""MaterialAuxPty"":[{""AuxPropertyId"":{""Name"":[{""Value"":""颜色""}]},""AuxPropertyId_Id"":100001},
{""AuxPropertyId"":{""Name"":[{""Value"":""尺码""}]},""AuxPropertyId_Id"":100002}]},""Price"":80,""Qty"":5}]}}}");

        [Fact]
        public void PurchaseOrder_Download_MakesThePurchaseOnce()
        {
            TestKit.NewDb();
            // Adds an approval workflow row and a coding rule for ErpPurchase, which the purchase
            // creation reads.
            TestKit.Exec(Seed + Token + @";INSERT INTO EntWorkflow(BranchId,WorkflowName) VALUES (1,'采购单审核');
INSERT INTO EntCodingRule(CodingCode,BranchId,Heard,Length,Value) VALUES ('ErpPurchase',1,'CG',4,0);");
            // Two identical query/view pairs, one for each run.
            using (var fake = new FakePlatform(Query("PO1"), View("SUP1"), Query("PO1"), View("SUP1")))
            {
                Assert.True((bool)Run(fake, "download", "KingDee", "PurchaseOrder", "BranchId=1")["IsSuccess"]);
                // The second run sees the same PO1. The single ErpPurchase row asserted below
                // shows the order is not imported twice.
                Assert.True((bool)Run(fake, "download", "KingDee", "PurchaseOrder", "BranchId=1")["IsSuccess"]);
                var reqs = fake.Requests;
                Assert.Equal("kingdee/bill/doaction?FormId=PUR_PurchaseOrder&Action=Query", Method(reqs[0]));
                // The query filters on modification date.
                Assert.Contains("FModifyDate >= '", (string)Param(reqs[0])["FilterString"]);
                Assert.Equal("100", (string)Param(reqs[1])["FID"]);
            }
            var purchase = TestKit.Query("SELECT PurchaseID,SupplyId,ManualNo,ReceiptWareId,CodingCode FROM ErpPurchase");
            Assert.Equal(1, purchase.Rows.Count);
            // Skip(1) drops the generated PurchaseID and checks supplier, manual number, warehouse
            // and coding code.
            Assert.Equal(new object[] { "S1", "PO1", "W1", "EndNode2" }, purchase.Rows[0].ItemArray.Skip(1));
            var goods = TestKit.Query("SELECT G.Quantity,G.Price,G.Discount,D.ColorId,D.SizeId,D.Quantity DQ FROM ErpPurchaseGoods G JOIN ErpPurchaseGoodsDetail D ON D.PurchaseGoodsID=G.PurchaseGoodsID");
            // The discount 0.8 equals the order price 80 divided by the goods' seeded UnitPrice
            // 100.
            Assert.Equal(new[] { 5m, 80m, 0.8m, 1m, 1m, 5m }, goods.Rows[0].ItemArray.Select(Convert.ToDecimal));
            var log = TestKit.Query("SELECT IsSuccee,BillId,BillType,PlatformType FROM GYAPIBillDownloadLog WHERE ModuleCode='PO1'").Rows[0];
            Assert.Equal(1, Convert.ToInt32(log[0]));
            // The download log points at the purchase it created.
            Assert.Equal(purchase.Rows[0][0], log[1]);
            Assert.Equal("ErpPurchase", log[2]);
            Assert.Equal("金蝶星空云", log[3]);
        }

        [Fact]
        public void PurchaseOrder_Download_OfAnUnknownSupplier_LogsWhyAndMakesNothing()
        {
            TestKit.NewDb();
            TestKit.Exec(Seed + Token);
            // A single run, so only one query/view pair is scripted.
            using (var fake = new FakePlatform(Query("PO1"), View("SUPX")))
                Assert.True((bool)Run(fake, "download", "KingDee", "PurchaseOrder", "BranchId=1")["IsSuccess"]);

            // The run still reports success; the unknown supplier shows up only as a failed log
            // row with its number in brackets.
            Assert.Equal("[SUPX],供应商不存在.", TestKit.Query("SELECT ExceptionMsg FROM GYAPIBillDownloadLog WHERE ModuleCode='PO1' AND IsSuccee=0").Rows[0][0]);
            Assert.Equal(0, TestKit.Query("SELECT * FROM ErpPurchase").Rows.Count);
        }
    }
}
