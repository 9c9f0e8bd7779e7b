/*
 * Runs the host's upload command for the DorteDex modules against a FakePlatform, which answers
 * with scripted replies and records each request it gets. The tests then check the recorded
 * requests, the result JSON and the log tables. Each Upload call builds a new database from Seed
 * plus the test's own rows. It then starts the FakePlatform, inserts a token row whose Url points
 * at that platform's /wms path, and runs the host with the given arguments. It returns the
 * recorded requests. tokenExp is read during Upload, so a test that changes it must do so before
 * calling Upload.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ECApi.Tests
{
    /// <summary>004 DorteDex: the uploads, with their data from 003, run through the host against the WMS gateway stand-in.</summary>
    public class DorteDexTests
    {
        /// <summary>
        /// W2 is marked virtual, which the skip test relies on. Customer C1 is tied to account AC1.
        /// Goods 1 has GoodsNo G001, and that number comes back as the GoodsInfo request body.
        /// </summary>
        const string Seed = @"
INSERT INTO ErpWarehouse(WarehouseId,WarehouseCode,IsVirtual) VALUES ('W1','WH1',0),('W2','WH2',1);
INSERT INTO ErpSupply(SupplyId,SupplyCode) VALUES ('S1','SUP1');
INSERT INTO ErpGoods(GoodsId,GoodsNo,IsOnlineGoods) VALUES (1,'G001',1);
INSERT INTO ErpFnSettlementAccount(AccountId,AccountType) VALUES ('AC1','自营');
INSERT INTO ErpCustomer(CustomerId,CustomerCode,AccountId) VALUES ('C1','CUS1','AC1');";

        /// <summary>
        /// Builds the envelope the gateway answers with. An error reply's ErrMsg becomes the
        /// result's errorDesc, as GatewayError_FailsTheUploadUnlessTheBillIsGone checks.
        /// </summary>
        static string Reply(bool isError = false, string errMsg = "") =>
            new JObject { ["IsError"] = isError, ["ErrCode"] = "", ["ErrMsg"] = errMsg, ["RspBody"] = "" }.ToString();

        /// <summary>
        /// A recorded request keeps its body as a JSON string, so it is parsed again to reach the
        /// Method, ReqBody and Token the host sent inside it.
        /// </summary>
        static JObject Envelope(JObject request) => JObject.Parse((string)request["body"]);

        /// <summary>
        /// xUnit makes a new class instance for each test, so lowering this in one test leaves the
        /// others with the value that keeps the stored token in use without a refresh.
        /// </summary>
        int tokenExp = 2000000000;

        /// <summary>
        /// Shorthand for the usual arguments: the bill id follows the module name, and BranchId=1
        /// is always appended.
        /// </summary>
        List<JObject> Upload(string module, string billId, string rows, out JObject result, params string[] replies) =>
            Upload(new[] { "upload", "DorteDex", module, billId, "BranchId=1" }, rows, out result, replies);

        List<JObject> Upload(string[] args, string rows, out JObject result, params string[] replies)
        {
            TestKit.NewDb();
            TestKit.Exec(Seed + rows);
            using (var fake = new FakePlatform(replies))
            {
                // Inserted inside the using block because the Url column needs fake.Url, which
                // exists only once the FakePlatform has started. The token value TK is what the
                // envelopes must carry.
                TestKit.Exec("INSERT INTO ErpApiToken(LicenseId,AppKey,SecretKey,exp,Token,ApiType,Url) VALUES ('L','K','S'," + tokenExp + ",'TK','MelleFenWmsApiCertificate','" + fake.Url + "/wms')");
                // The requests are read before the FakePlatform is disposed.
                result = TestKit.Run(args);
                return fake.Requests;
            }
        }

        /// <summary>
        /// Columns are the module, the bill id argument, either the bill's rows or a key=value id
        /// pair, the expected Method, and the expected ReqBody. For example, GoodsIds=1 makes a
        /// body of G001 through Seed.
        /// </summary>
        [Theory]
        [InlineData("CustomerInfo", "C1", "", "dortedex/customer/push", "")]
        [InlineData("WarehouseInfo", "W1", "", "dortedex/warehouse/push", "")]
        [InlineData("SupplyInfo", "", "SupplyIds=S1", "dortedex/supply/push", "S1")]
        [InlineData("GoodsInfo", "", "GoodsIds=1", "dortedex/goods/push", "G001")]
        [InlineData("ReceiptNotice", "RN1", "INSERT INTO ErpReceiptNotice(ReceiptNoticeId,WarehouseId,SupplyId) VALUES ('RN1','W1','S1')", "dortedex/receiptnotice/push", "RN1")]
        [InlineData("PuReturnNotice", "PN1", "INSERT INTO ErpPuReturnNotice(PuReturnNoticeId,WarehouseId,SupplyId) VALUES ('PN1','W1','S1')", "dortedex/pureturnnotice/push", "PN1")]
        [InlineData("CustomerSorting", "SO1", "INSERT INTO ErpSorting(SortingID,WarehouseId,CustomerId) VALUES ('SO1','W1','C1')", "dortedex/sorting/push", "SO1")]
        [InlineData("CustomerReturn", "RT1", "INSERT INTO ErpReturn(ReturnID,WarehouseId,CustomerId) VALUES ('RT1','W1','C1')", "dortedex/return/push", "RT1")]
        [InlineData("Instruction3", "I3", "INSERT INTO ErpInstruction(InstructionId,Type,OutItemId,InItemId) VALUES ('I3',3,'C1','W1')", "dortedex/instruction/push", "{\"BillId\":\"I3\",\"Type\":\"3\"}")]
        public void Upload_PushesTheBillToTheWms(string module, string billId, string rowsOrIds, string method, string body)
        {
            // The master-data pushes take their ids from the host's key=value pairs, the bills from their rows.
            bool ids = rowsOrIds.Length > 0 && !rowsOrIds.StartsWith("INSERT");
            var args = new List<string> { "upload", "DorteDex", module, billId, "BranchId=1" };
            if (ids) args.Add(rowsOrIds);
            // With ids true, no extra rows are loaded beyond Seed. For example, SupplyIds=S1 does
            // not start with INSERT, so it goes into the arguments instead.
            var reqs = Upload(args.ToArray(), ids ? "" : rowsOrIds, out JObject result, Reply());

            Assert.True((bool)result["IsSuccess"], (string)result["errorDesc"]);
            Assert.Single(reqs);
            Assert.Equal("/wms", (string)reqs[0]["path"]);
            Assert.Equal(method, (string)Envelope(reqs[0])["Method"]);
            Assert.Equal(body, (string)Envelope(reqs[0])["ReqBody"]);
            Assert.Equal("TK", (string)Envelope(reqs[0])["Token"]);
            // Exactly one success log row is written per call, keyed by the pushed method.
            Assert.Equal(1, TestKit.Query("SELECT * FROM GYAPILog WHERE IsSuccee=1 AND ApiName='" + method + "'").Rows.Count);
        }

        [Fact]
        public void Instruction1_PushesTheInstructionThenTheOutbound()
        {
            // Two replies are scripted because a type 1 instruction makes two calls. The second
            // call's body has the same form as the Instruction3 push body.
            var reqs = Upload("Instruction1", "I1", "INSERT INTO ErpInstruction(InstructionId,Type,OutItemId,InItemId) VALUES ('I1',1,'W1','W1')",
                out JObject result, Reply(), Reply());

            Assert.True((bool)result["IsSuccess"]);
            Assert.Equal(new[] { "dortedex/instruction/push", "dortedex/instruction/outbound" },
                new[] { (string)Envelope(reqs[0])["Method"], (string)Envelope(reqs[1])["Method"] });
            Assert.Equal("{\"BillId\":\"I1\",\"Type\":\"1\"}", (string)Envelope(reqs[1])["ReqBody"]);
        }

        [Fact]
        public void Instruction1_RefusedInstruction_FailsWithoutTheOutbound()
        {
            // The second reply stays unused. Assert.Single shows the host stops after the refused
            // first call.
            var reqs = Upload("Instruction1", "I1", "INSERT INTO ErpInstruction(InstructionId,Type,OutItemId,InItemId) VALUES ('I1',1,'W1','W1')",
                out JObject result, Reply(true, "指令已存在"), Reply());

            Assert.False((bool)result["IsSuccess"]);
            Assert.Equal("指令已存在", (string)result["errorDesc"]);
            Assert.Single(reqs);
        }

        [Fact]
        public void Upload_FromAVirtualWarehouse_IsSkipped()
        {
            // No replies are scripted. The virtual warehouse W2 is caught before any call, so the
            // request list stays empty.
            var reqs = Upload("ReceiptNotice", "RN2", "INSERT INTO ErpReceiptNotice(ReceiptNoticeId,WarehouseId) VALUES ('RN2','W2')", out JObject result);

            Assert.False((bool)result["IsSuccess"]);
            Assert.Equal("404系统跳过:虚拟仓库不推送WMS", (string)result["errorDesc"]);
            Assert.Empty(reqs);
        }

        [Fact]
        public void CustomerReturn_FromAWarehouseOutsideTheRestriction_IsSkipped()
        {
            // The branch option limits pushes to W3. RT1 is in W1, so it is skipped even though a
            // reply is ready.
            var reqs = Upload("CustomerReturn", "RT1", "INSERT INTO ErpReturn(ReturnID,WarehouseId,CustomerId) VALUES ('RT1','W1','C1');INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES (1,'WMS仓库限定','W3');", out JObject result, Reply());

            Assert.False((bool)result["IsSuccess"]);
            Assert.Equal("404系统跳过:不在限定仓库范围", (string)result["errorDesc"]);
            Assert.Empty(reqs);
        }

        [Fact]
        public void OrderCancelInfo_CancelsAnUploadedBillAndHidesItsLog()
        {
            // RV1 reverses PN1, which has a successful bill log row. The cancel body's orderType
            // comes from the ErpPuReturnNotice bill type, and warehouseId stays empty.
            var reqs = Upload("OrderCancelInfo", "RV1", @"
INSERT INTO ErpBillReverse(ReverseID,BillType,BillId) VALUES ('RV1','ErpPuReturnNotice','PN1');
INSERT INTO GYAPIBillLog(ModuleId,ItemNo,IsSuccee,ExceptionMsg,PlatformType) VALUES ('PuReturnNotice','PN1',1,'','悦舍WMS');", out JObject result, Reply());

            Assert.True((bool)result["IsSuccess"]);
            Assert.Equal("dortedex/order/cancel", (string)Envelope(reqs[0])["Method"]);
            Assert.Equal("{\"warehouseId\":\"\",\"orderType\":\"JYCK\",\"orderId\":\"PN1\"}", (string)Envelope(reqs[0])["ReqBody"]);
            // After the cancel, the log row's ItemNo carries a suffix, so it no longer matches
            // PN1.
            Assert.Equal("PN1_反审核", TestKit.Query("SELECT ItemNo FROM GYAPIBillLog").Rows[0][0]);
        }

        [Fact]
        public void OrderCancelInfo_OfABillNeverUploaded_IsSkipped()
        {
            // SO1 has no bill log row. Unlike the virtual-warehouse skip, this skip counts as
            // success, and nothing is sent.
            var reqs = Upload("OrderCancelInfo", "RV1", "INSERT INTO ErpBillReverse(ReverseID,BillType,BillId) VALUES ('RV1','ErpSorting','SO1');", out JObject result);

            Assert.True((bool)result["IsSuccess"]);
            Assert.Equal("404系统跳过-单据未上传", (string)result["errorDesc"]);
            Assert.Empty(reqs);
        }

        [Fact]
        public void ExpiredToken_IsRefreshedBeforeTheCall()
        {
            // A low exp makes the stored token count as expired. The first scripted reply answers
            // the refresh call, and its RspBody carries the new exp and Token.
            tokenExp = 1000;
            var reqs = Upload("WarehouseInfo", "W1", "", out JObject result,
                new JObject { ["IsError"] = false, ["RspBody"] = "{\"exp\":2000000000,\"Token\":\"TK2\"}" }.ToString(), Reply());

            Assert.True((bool)result["IsSuccess"]);
            Assert.Equal("security/token", (string)Envelope(reqs[0])["Method"]);
            Assert.Equal("TK2", (string)Envelope(reqs[1])["Token"]);
            var row = TestKit.Query("SELECT Token,exp FROM ErpApiToken").Rows[0];
            Assert.Equal("TK2", row[0]);
            // The refreshed exp and token are written back to the token row.
            Assert.Equal(2000000000L, Convert.ToInt64(row[1]));
        }

        /// <summary>
        /// Each case lists a gateway error message and whether the upload still succeeds. errorDesc
        /// carries the message either way, and the log row's IsSuccee matches the outcome.
        /// </summary>
        [Theory]
        [InlineData("库存不足", false)]
        [InlineData("未找到单据", true)]
        public void GatewayError_FailsTheUploadUnlessTheBillIsGone(string errMsg, bool success)
        {
            Upload("CustomerInfo", "C1", "", out JObject result, Reply(true, errMsg));

            Assert.Equal(success, (bool)result["IsSuccess"]);
            Assert.Equal(errMsg, (string)result["errorDesc"]);
            Assert.Equal(success ? 1 : 0, Convert.ToInt32(TestKit.Query("SELECT IsSuccee FROM GYAPILog").Rows[0][0]));
        }
    }
}
