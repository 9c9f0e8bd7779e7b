// Tests of 002 YonYou: each job through the example host against PlatformServer, then its rules.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ECApi.Tests
{
    /// <summary>
    /// Each test follows the same pattern. It builds a fresh database through TestKit and seeds
    /// rows. Where the server is involved, it points branch 1's '用友' setting at a FakePlatform that
    /// hands out the queued replies in order. It then runs one command and checks three things: the
    /// JSON result, the requests the fake recorded, and the rows left in the tables.
    /// </summary>
    public class YonYouTests
    {
        // customer C01 (account FA1), sales item S1, goods G01 with its default colour/size/spec, warehouse W01
        const string Base = @"
INSERT INTO ErpFnSettlementAccount(AccountId,AccountCode,AccountName) VALUES ('FA1','C01','Shop One');
INSERT INTO ErpCustomer(CustomerId,CustomerCode,CustomerName,AccountId,CustomItem7,CustomItem8) VALUES ('CU1','C01','Shop One','FA1','D1','P1');
INSERT INTO ErpBaseSalesItem(SalesItemId,SalesItemCode,SalesItemName) VALUES (5,'S1','Item'),(6,'S2','Item2');
INSERT INTO GYAPIWarehouse(GYCode,WarehouseId,PlatformType) VALUES ('W01','WH1','用友');
INSERT INTO GYAPICustomer(GYCode,CustomerId,PlatformType) VALUES ('C01','CU1','用友');
INSERT INTO ErpGoods(GoodsId,GoodsNo,GoodsName,UnitPrice) VALUES (2,'G01','Tea',100);
INSERT INTO ErpGoodsColor(GoodsId,ColorId,ColorGroup,ColorCode) VALUES (2,11,'默认','0');
INSERT INTO ErpGoodsSize(GoodsId,SizeId,SizeClass,Size) VALUES (2,12,'默认','0');
INSERT INTO ErpGoodsSpec(GoodsId,SpecId,SpecName) VALUES (2,13,'0');
INSERT INTO ErpSorting(SortingID,WarehouseId,CustomerId,SalesItemId,SortingDate,OrderType,OrderTypeText) VALUES ('SO1','WH1','CU1',5,'2026-12-01','1','订单');
INSERT INTO ErpSortingGoods(SortingGoodsID,SortingID,GoodsId,UnitPrice,Price,Discount,OrderID) VALUES ('SO1001','SO1',2,100,80,0.8,'OR1');
INSERT INTO ErpSortingGoodsDetail(SortingGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES ('SO1001',11,12,13,3);
INSERT INTO EntCodingRule(CodingCode,BranchId,Heard,Length,Value) VALUES ('ErpDelivery',1,'DL',3,0),('ErpReceipt',1,'RC',3,0),('ErpFnReceivableAdjust',1,'AJ',3,0);
INSERT INTO EntWorkflow(WorkflowId,BranchId,WorkflowName) VALUES (9,1,'出货单审核'),(10,1,'收渠道退货单'),(11,1,'应收调整单审核');";

        /// <summary>
        /// Builds one dispatch JSON for sales order SO1 of customer C01, with a single detail line
        /// for goods G01 and sales item S1. cwhcode lets a test name a warehouse with no
        /// GYAPIWarehouse mapping. qty fills fOutQuantity, which the delivery tests read back as
        /// the goods quantity. The detail's iquantity stays fixed at 2, which the receipt test
        /// reads back instead.
        /// </summary>
        static string Dispatch(string id, string cwhcode = "W01", decimal qty = 3) =>
            "{\"id\":\"" + id + "\",\"cdlcode\":\"SO1\",\"ccuscode\":\"C01\",\"ddate\":\"2026-12-02\",\"dtllist\":[{\"cinvcode\":\"G01\",\"cwhcode\":\"" + cwhcode
            + "\",\"citemcode\":\"S1\",\"fOutQuantity\":" + qty + ",\"iquantity\":2,\"iquotedprice\":80}]}";

        /// <summary>Fresh database with the branch's YonYou address pointing at a PlatformServer giving these replies.</summary>
        static FakePlatform Start(string seed, params string[] replies)
        {
            // The database must exist before the setting row and seed are inserted, so NewDb comes
            // first.
            TestKit.NewDb();
            var platform = new FakePlatform(replies);
            // The URL gets a trailing slash, so the recorded request paths come back as
            // "/GetCustomer", "/GetWarehouse" and so on. The seed runs in the same batch, right
            // after the setting row.
            TestKit.Exec("INSERT INTO GYAPISetting(BranchId,PlatformType,ApiUrl) VALUES (1,'用友','" + platform.Url + "/');" + seed);
            // The caller owns the fake server and disposes it through its using declaration.
            return platform;
        }

        /// <summary>
        /// Every command gets BranchId=1 appended, so it resolves branch 1's setting; the last test
        /// relies on this when branch 1 lacks a '用友' row.
        /// </summary>
        static JObject Run(params string[] args) => TestKit.Run(args.Concat(new[] { "BranchId=1" }).ToArray());

        /// <summary>
        /// Datas holds JSON as a string, so it is parsed a second time before BillData is taken out
        /// as an array.
        /// </summary>
        static JArray BillData(JObject result) => (JArray)JObject.Parse((string)result["Datas"])["BillData"];

        /// <summary>
        /// Returns the first cell of the first row and throws if the query returns nothing. COUNT
        /// results arrive as long, which is why the asserts compare against values such as 2L.
        /// </summary>
        static object One(string sql) => TestKit.Query(sql).Rows[0][0];

        [Fact]
        public void CustomerInfo_Download_AddsTheNewCustomersWithSelfRunAccounts()
        {
            // C00 already exists locally with account FA0, while the reply lists C01 and C00. Both
            // codes appear in BillData, but the count of 2 shows that only C01 was inserted. The
            // FA and CU coding rules start at value 0 for the new account and customer ids.
            using var p = Start(@"INSERT INTO ErpBaseFnSettlementAccountRoleCategory(BranchId) VALUES (1);
INSERT INTO ErpBaseCustomerRoleCategory(BranchId) VALUES (1); INSERT INTO ErpBaseCustomerMathod(MathodName) VALUES ('库存');
INSERT INTO EntCodingRule(CodingCode,BranchId,Heard,Length,Value) VALUES ('ErpFnSettlementAccount',1,'FA',3,0),('ErpCustomer',1,'CU',3,0);
INSERT INTO ErpFnSettlementAccount(AccountId,AccountCode,AccountName) VALUES ('FA0','C00','Old');
INSERT INTO ErpCustomer(CustomerId,CustomerCode,CustomerName,AccountId) VALUES ('CU0','C00','Old','FA0');",
                "[{\"ccuscode\":\"C01\",\"ccusname\":\"Shop One\"},{\"ccuscode\":\"C00\",\"ccusname\":\"Old\"}]");
            var r = Run("download", "YonYou", "CustomerInfo");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal("/GetCustomer", (string)p.Requests.Single()["path"]);
            Assert.Equal(new[] { "C01", "C00" }, BillData(r).Select(x => (string)x["GyCode"]));
            // Joins the new customer to the settlement account created alongside it, to check the
            // account type that was set.
            var rows = TestKit.Query("SELECT C.CustomerName, A.AccountType FROM ErpCustomer C JOIN ErpFnSettlementAccount A ON C.AccountId = A.AccountId WHERE C.CustomerCode = 'C01'");
            Assert.Equal("Shop One", rows.Rows[0][0]);
            Assert.Equal("自营", rows.Rows[0][1]);
            Assert.Equal(2L, One("SELECT COUNT(*) FROM ErpCustomer"));
        }

        /// <summary>
        /// Each data row seeds two of the three prerequisites and leaves one out. The expected
        /// message is the one for the missing prerequisite.
        /// </summary>
        [Theory]
        [InlineData("INSERT INTO ErpBaseCustomerRoleCategory(BranchId) VALUES (1); INSERT INTO ErpBaseCustomerMathod(MathodName) VALUES ('库存');", "户口权限分类不存在")]
        [InlineData("INSERT INTO ErpBaseFnSettlementAccountRoleCategory(BranchId) VALUES (1); INSERT INTO ErpBaseCustomerMathod(MathodName) VALUES ('库存');", "店铺权限分类不存在")]
        [InlineData("INSERT INTO ErpBaseFnSettlementAccountRoleCategory(BranchId) VALUES (1); INSERT INTO ErpBaseCustomerRoleCategory(BranchId) VALUES (1);", "店铺经营不存在")]
        public void CustomerInfo_WithoutACategoryOrMathod_FailsWithItsMessageAndAddsNoCustomer(string seed, string message)
        {
            using var p = Start(seed + "INSERT INTO EntCodingRule(CodingCode,BranchId,Heard,Length,Value) VALUES ('ErpFnSettlementAccount',1,'FA',3,0),('ErpCustomer',1,'CU',3,0);",
                "[{\"ccuscode\":\"C01\",\"ccusname\":\"Shop One\"}]");
            var r = Run("download", "YonYou", "CustomerInfo");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal(message, (string)r["errorDesc"]);
            // The reply does contain C01, so an empty table shows the failure happened before any
            // customer was written.
            Assert.Equal(0L, One("SELECT COUNT(*) FROM ErpCustomer"));
        }

        [Fact]
        public void WarehouseInfo_Download_AddsTheNewWarehouses()
        {
            using var p = Start("INSERT INTO ErpBaseWarehouseRoleCategory(BranchId) VALUES (1); INSERT INTO EntCodingRule(CodingCode,BranchId,Heard,Length,Value) VALUES ('ErpWarehouse',1,'WH',3,0);",
                "[{\"cWhcode\":\"W01\",\"cWhname\":\"Main\"}]");
            var r = Run("download", "YonYou", "WarehouseInfo");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal("/GetWarehouse", (string)p.Requests.Single()["path"]);
            Assert.Equal("W01", (string)BillData(r)[0]["GyCode"]);
            Assert.Equal("Main", One("SELECT WarehouseName FROM ErpWarehouse WHERE WarehouseId = 'WH001' AND WarehouseCode = 'W01' AND RoleCategoryId = 1"));
        }

        [Fact]
        public void WarehouseInfo_WithoutARoleCategory_FailsAndAddsNothing()
        {
            using var p = Start("INSERT INTO EntCodingRule(CodingCode,BranchId,Heard,Length,Value) VALUES ('ErpWarehouse',1,'WH',3,0);",
                "[{\"cWhcode\":\"W01\",\"cWhname\":\"Main\"}]");
            var r = Run("download", "YonYou", "WarehouseInfo");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal("仓库权限分类不存在", (string)r["errorDesc"]);
            Assert.Equal(0L, One("SELECT COUNT(*) FROM ErpWarehouse"));
        }

        [Fact]
        public void GoodsInfo_Download_AddsGoodsBrandDefaultsAndBarcode()
        {
            // Seeds goods role category 7 and base colour 11, size 12 and spec 13. The new goods
            // should take category 7, and their barcode should bind to those three ids. The reply
            // carries the brand in cinvdefine1, the price in iInvSCost and the barcode in
            // cInvdefine2.
            using var p = Start(@"INSERT INTO ErpBaseGoodsRoleCategory(RoleCategoryId,RoleCategory,BranchId) VALUES (7,'默认',1);
INSERT INTO ErpBaseGoodsColor(ColorId,BranchId,ColorGroup,ColorCode) VALUES (11,1,'默认','0');
INSERT INTO ErpBaseGoodsSize(SizeId,SizeClass,Size,BranchId) VALUES (12,'默认','0',1); INSERT INTO ErpBaseGoodsSpec(SpecId,SpecName,BranchId) VALUES (13,'0',1);",
                "[{\"cinvcode\":\"G01\",\"cInvAddCode\":\"A01\",\"cInvName\":\"Tea\",\"cComUnitName\":\"box\",\"cinvdefine1\":\"BrandX\",\"iInvSCost\":12.5,\"cInvdefine2\":\"690001\"}]");
            var r = Run("download", "YonYou", "GoodsInfo");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal("/GetInventory", (string)p.Requests.Single()["path"]);
            var g = TestKit.Query("SELECT GoodsName, BrandName, UnitPrice, RoleCategoryId, RoleCategory, CategoryId FROM ErpGoods WHERE GoodsNo = 'G01'").Rows[0];
            // The unit price 12.5 comes from iInvSCost, the brand from cinvdefine1, and the
            // category id is left at 0.
            Assert.Equal(new object[] { "Tea", "BrandX", 12.5, 7L, "默认", 0L }, g.ItemArray);
            Assert.Equal(1L, One("SELECT COUNT(*) FROM ErpBaseGoodsBrand WHERE BrandName = 'BrandX'"));
            // The barcode row must join to the downloaded goods and carry the default colour, size
            // and spec ids from the seed.
            Assert.Equal(1L, One("SELECT COUNT(*) FROM ErpBarCode B JOIN ErpGoods G ON B.GoodsId = G.GoodsId WHERE B.BarCode = '690001' AND B.ColorId = 11 AND B.SizeId = 12 AND B.SpecId = 13"));
            Assert.Equal("用友", One("SELECT PlatformType FROM GYAPIBarCode WHERE GoodsSN = 'G01' AND BarCode = '690001'"));
        }

        [Fact]
        public void FnReceivable_Download_AdjustsTheDifferenceToTheServerBalance()
        {
            // Worked case: FA1 with item 5 holds 30 + 10 = 40 locally against a server balance of
            // 100 for S1, so 60 must be adjusted. FA1 with item 6 holds 20 against 20 for S2, a
            // difference of 0, so no second adjustment row is expected.
            using var p = Start(Base + "INSERT INTO ErpFnReceivable(AccountID,SalesItemId,Amount) VALUES ('FA1',5,30),('FA1',5,10),('FA1',6,20);",
                "[{\"cDwCode\":\"C01\",\"cItemCode\":\"S1\",\"ye\":100},{\"cDwCode\":\"C01\",\"cItemCode\":\"S2\",\"ye\":20}]");
            var r = Run("download", "YonYou", "FnReceivable", "CustomerCode=C01");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            // The CustomerCode argument is forwarded to the server as the ccuscode query
            // parameter.
            Assert.Equal("ccuscode=C01", (string)p.Requests.Single()["query"]);
            Assert.Equal("AJ001", (string)BillData(r).Single()["billId"]);
            var a = TestKit.Query("SELECT AccountID, SalesItemId, Amount, WorkflowId, CodingCode FROM ErpFnReceivableAdjust").Rows.Cast<System.Data.DataRow>().Single();
            // AJ001 comes from the AJ coding rule, and workflow 11 comes from the seeded
            // EntWorkflow row.
            Assert.Equal(new object[] { "FA1", 5L, 60L, 11L, "StartNode1" }, a.ItemArray);
        }

        [Fact]
        public void FnReceivable_WithoutCustomerCode_AnswersTheCustomerIsNotSynchronised()
        {
            // The server would answer, but without a CustomerCode argument the command fails and
            // writes no adjustment.
            using var p = Start(Base, "[{\"cDwCode\":\"C01\",\"cItemCode\":\"S1\",\"ye\":100}]");
            var r = Run("download", "YonYou", "FnReceivable");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal("所查询的客户未同步到结算户口中", (string)r["errorDesc"]);
            Assert.Equal(0L, One("SELECT COUNT(*) FROM ErpFnReceivableAdjust"));
        }

        [Fact]
        public void FnReceivable_Create_AdjustsThePushedBalance()
        {
            // Create reads the bill from a file and no fake server is started, so this path makes
            // no server call. The file supplies SalesItemId directly.
            TestKit.NewDb();
            TestKit.Exec(Base);
            string bill = Path.Combine(Path.GetTempPath(), "ecapi-tests", Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(bill, "{\"cDwCode\":\"C01\",\"cItemCode\":\"S1\",\"ye\":25,\"SalesItemId\":5}");
            var r = Run("create", "YonYou", "FnReceivable", bill);
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            // Base holds no receivables for FA1, so the adjustment equals the pushed balance of
            // 25.
            Assert.Equal(25L, One("SELECT Amount FROM ErpFnReceivableAdjust WHERE AdjustID = 'AJ001' AND AccountID = 'FA1' AND SalesItemId = 5"));
        }

        [Fact]
        public void WareDelivery_Download_CreatesADeliveryPerDispatchWithGoods()
        {
            // D101 has an out quantity of 0, and only D100 yields a delivery. The single BillData
            // entry is DL001, numbered by the DL coding rule.
            using var p = Start(Base, "[" + Dispatch("D100") + "," + Dispatch("D101", qty: 0) + "]");
            var r = Run("download", "YonYou", "WareDelivery", "BillId=SO1");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal("cdlcode=SO1", (string)p.Requests.Single()["query"]);
            Assert.Equal("D100,ErpDelivery,DL001", string.Join(",", BillData(r).Single().Values()));
            // WH1 and CU1 are mapped through GYAPIWarehouse and GYAPICustomer. Sales item 5 comes
            // from S1, and workflow 9 from the seed.
            Assert.Equal(new object[] { "D100", "WH1", "CU1", 5L, "电商", 9L }, TestKit.Query("SELECT ManualNo, WarehouseId, CustomerId, SalesItemId, BillSource, WorkflowId FROM ErpDelivery").Rows.Cast<System.Data.DataRow>().Single().ItemArray);
            // OrderID, price and discount come from the sorting goods row for SO1 (OR1, 80, 0.8).
            // The quantity 3 equals the dispatch's fOutQuantity, and colour 11 is the goods'
            // default colour.
            Assert.Equal(new object[] { "OR1", 3L, 80L, 0.8, 3L, 11L }, TestKit.Query("SELECT G.OrderID, G.Quantity, G.Price, G.Discount, D.Quantity DQ, D.ColorId FROM ErpDeliveryGoods G JOIN ErpDeliveryGoodsDetail D ON G.DeliveryGoodsID = D.DeliveryGoodsID WHERE G.DeliveryID = 'DL001'").Rows[0].ItemArray);
            // The log row records the delivery that was built for dispatch D100. The cross join
            // with GYAPILog checks that the API log carries the order number SO1.
            Assert.Equal(new object[] { "ErpDelivery", "仓库出货单", "DL001", "单据已生成，未审结", "用友", "SO1" },
                TestKit.Query("SELECT L.BillType, L.BillSummary, L.BillId, L.ExceptionMsg, L.PlatformType, A.BillId LogBillId FROM GYAPIBillDownloadLog L, GYAPILog A WHERE L.ModuleId = 'WareDelivery' AND L.ModuleCode = 'D100'").Rows[0].ItemArray);
        }

        [Fact]
        public void WareDelivery_DownloadedAgain_MarksTheLogDoneInsteadOfASecondDelivery()
        {
            // One reply is queued for each of the three runs. The second run finds the logged bill
            // and returns DL001 again without inserting a delivery. The third run, with the log
            // marked done, lists nothing.
            using var p = Start(Base, "[" + Dispatch("D100") + "]", "[" + Dispatch("D100") + "]", "[" + Dispatch("D100") + "]");
            Run("download", "YonYou", "WareDelivery");
            var again = Run("download", "YonYou", "WareDelivery");
            Assert.Equal("DL001", (string)BillData(again).Single()["billId"]);
            Assert.Equal(1L, One("SELECT COUNT(*) FROM ErpDelivery"));
            Assert.Equal(1L, One("SELECT IsSuccee FROM GYAPIBillDownloadLog WHERE ModuleCode = 'D100'"));
            Assert.Empty(BillData(Run("download", "YonYou", "WareDelivery")));
        }

        [Fact]
        public void WareDelivery_UnknownWarehouse_IsListedAsErrorBillAndLogged()
        {
            // W09 has no GYAPIWarehouse row, so the dispatch comes back as an error entry under
            // its order SO1. It is logged with IsSuccee 0, and no delivery is written.
            using var p = Start(Base, "[" + Dispatch("D100", "W09") + "]");
            var r = Run("download", "YonYou", "WareDelivery");
            Assert.Equal("SO1,ErrorBill,找不到对应的发货仓库:W09", string.Join(",", BillData(r).Single().Values()));
            Assert.Equal("找不到对应的发货仓库:W09", One("SELECT ExceptionMsg FROM GYAPIBillDownloadLog WHERE ModuleCode = 'D100' AND IsSuccee = 0"));
            Assert.Equal(0L, One("SELECT COUNT(*) FROM ErpDelivery"));
        }

        [Fact]
        public void WareDelivery_Create_CreatesTheDeliveryOfThePushedDispatch()
        {
            TestKit.NewDb();
            TestKit.Exec(Base);
            string bill = Path.Combine(Path.GetTempPath(), "ecapi-tests", Guid.NewGuid().ToString("N") + ".json");
            // With qty 1 the goods quantity becomes 1 rather than the sorting's 3, which shows
            // that fOutQuantity drives the delivery quantity.
            File.WriteAllText(bill, Dispatch("D200", qty: 1));
            var r = Run("create", "YonYou", "WareDelivery", bill);
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal(1L, One("SELECT G.Quantity FROM ErpDelivery D JOIN ErpDeliveryGoods G ON D.DeliveryID = G.DeliveryID WHERE D.ManualNo = 'D200'"));
        }

        [Fact]
        public void ReceiptCustomerReturn_Download_CreatesAType3Receipt()
        {
            // The same dispatch shape is fetched from /GetDispatchlist, here read as a customer
            // return.
            using var p = Start(Base, "[" + Dispatch("R100") + "]");
            var r = Run("download", "YonYou", "ReceiptCustomerReturn");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal("/GetDispatchlist", (string)p.Requests.Single()["path"]);
            Assert.Equal("SO1,ErpReceipt3,RC001", string.Join(",", BillData(r).Single().Values()));
            // Type 3, workflow 10 from the seed, and quantity 2 taken from iquantity rather than
            // fOutQuantity 3. Price and discount come from the sorting goods, and InstructionId
            // holds the order number SO1.
            Assert.Equal(new object[] { 3L, "R100", "WH1", "CU1", 10L, 2L, 80L, 0.8, "SO1" }, TestKit.Query("SELECT R.Type, R.ManualNo, R.WarehouseId, R.CustomerId, R.WorkflowId, G.Quantity, G.Price, G.Discount, G.InstructionId FROM ErpReceipt R JOIN ErpReceiptGoods G ON R.ReceiptId = G.ReceiptId").Rows[0].ItemArray);
            Assert.Equal("RC001", One("SELECT BillId FROM GYAPIBillDownloadLog WHERE ModuleId = 'ReceiptCustomerReturn' AND ModuleCode = 'SO1' AND BillType = 'ErpReceipt3'"));
        }

        [Fact]
        public void CustomerSorting_Upload_PostsTheSortingAsADispatch()
        {
            // A StatusCode of "200" in the reply is what the upload treats as accepted.
            using var p = Start(Base, "{\"StatusCode\":\"200\",\"Info\":\"ok\"}");
            var r = Run("upload", "YonYou", "CustomerSorting", "SO1");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            var req = p.Requests.Single();
            Assert.Equal("POST /GetSaveIntermediate", req["method"] + " " + req["path"]);
            var body = JObject.Parse((string)req["body"]);
            // The department and person codes come from the customer's CustomItem7 and CustomItem8
            // (D1, P1). breturnflag is false for a sorting.
            Assert.Equal("SO1,C01,D1,P1,False", string.Join(",", body["cdlcode"], body["ccuscode"], body["cdepcode"], body["cpersoncode"], body["breturnflag"]));
            var d = body["detail"].Single();
            // Worked values: quantity 3 from the detail row, quoted price 100 from the sorting
            // UnitPrice, and tax unit price 80 from Price. KL 80 is the 0.8 discount written as a
            // percentage, iDisCount 60 = (100 - 80) × 3, isum 240 = 80 × 3, and the tax rate is
            // 13.
            Assert.Equal("W01,G01,S1,3,100,80,80,60,240,13", string.Join(",", new[] { "cwhcode", "cinvcode", "citemcode", "iquantity", "iquotedprice", "iTaxUnitPrice", "KL", "iDisCount", "isum", "itaxrate" }.Select(k => d[k].ToObject<string>())));
            Assert.Equal("SO1", One("SELECT BillId FROM GYAPILog WHERE ApiName = 'GetSaveIntermediate' AND IsSuccee = 1"));
        }

        [Fact]
        public void Instruction3_Upload_PostsAReturnWithNegativeQuantities()
        {
            // A type 3 instruction moving goods from customer CU1 into warehouse WH1: 2 pieces at
            // an out price of 90.
            using var p = Start(Base + @"INSERT INTO ErpInstruction(InstructionId,InstructionDate,Type,OutItemId,InItemId,SalesItemId) VALUES ('IN1','2026-12-03',3,'CU1','WH1',5);
INSERT INTO ErpInstructionGoods(InstructionGoodsId,InstructionId,GoodsId,OutPrice) VALUES ('IN1001','IN1',2,90);
INSERT INTO ErpInstructionGoodsDetail(InstructionGoodsId,ColorId,SizeId,SpecId,Quantity) VALUES ('IN1001',11,12,13,2);", "{\"StatusCode\":\"200\"}");
            var r = Run("upload", "YonYou", "Instruction3", "IN1");
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            var body = JObject.Parse((string)p.Requests.Single()["body"]);
            Assert.Equal("IN1,True,2026-12-03", string.Join(",", body["cdlcode"], body["breturnflag"], body["ddate"].ToObject<DateTime>().ToString("yyyy-MM-dd")));
            var d = body["detail"].Single();
            // The return sends quantity -2, and isum = 90 × -2 = -180. The tax rate is 0, unlike
            // the 13 sent for a sorting.
            Assert.Equal(new[] { -2m, 90m, -180m, 0m }, new[] { "iquantity", "iquotedprice", "isum", "itaxrate" }.Select(k => (decimal)d[k]));
        }

        [Fact]
        public void Upload_RefusedByTheServer_ReturnsItsInfo()
        {
            // Any StatusCode other than "200" fails the upload, and the reply's Info becomes
            // errorDesc.
            using var p = Start(Base, "{\"StatusCode\":\"500\",\"Info\":\"客户不存在\"}");
            var r = Run("upload", "YonYou", "CustomerSorting", "SO1");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal("客户不存在", (string)r["errorDesc"]);
        }

        [Fact]
        public void CustomerSorting_WithoutPlatformCustomerOrDepartment_SendsNothing()
        {
            // With no platform customer mapping, the upload is skipped with the 404 message.
            using var p = Start(Base + "DELETE FROM GYAPICustomer;");
            Assert.Equal("404系统跳过:无对应店铺信息", (string)Run("upload", "YonYou", "CustomerSorting", "SO1")["errorDesc"]);
            // Restores the mapping but blanks CustomItem7, so the next check that runs is the one
            // for the department code.
            TestKit.Exec("INSERT INTO GYAPICustomer(GYCode,CustomerId,PlatformType) VALUES ('C01','CU1','用友'); UPDATE ErpCustomer SET CustomItem7 = '';");
            Assert.Equal("找不到有效的部门编号", (string)Run("upload", "YonYou", "CustomerSorting", "SO1")["errorDesc"]);
            // Neither refusal reached the server.
            Assert.Empty(p.Requests);
        }

        [Fact]
        public void Download_WithoutYonYouSettingForTheBranch_Fails()
        {
            TestKit.NewDb();
            // Branch 1 has only a setting of another platform type, and '用友' exists only for
            // branch 2. The lookup therefore fails before the port 9 address is ever used.
            TestKit.Exec("INSERT INTO GYAPISetting(BranchId,PlatformType,ApiUrl) VALUES (1,'管易','http://127.0.0.1:9/'), (2,'用友','http://127.0.0.1:9/')");
            var r = Run("download", "YonYou", "WarehouseInfo");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal("找不到API参数信息！！！", (string)r["errorDesc"]);
        }
    }
}
