// 005 ECApi.Base: the shared rules the jobs rest on, run on the SQLite stand-in.
using System;
using System.Collections.Generic;
using System.Data;
using ECApi.Base;
using ECApi.Base.Entity;
using QimenCloud.Api;
using Xunit;

namespace ECApi.Tests
{
    /// <summary>
    /// Each test gets an empty database from the constructor and seeds only the rows it needs.
    /// Expected values can therefore be traced to the inserts in that same test.
    /// </summary>
    public class BaseTests
    {
        public BaseTests() { TestKit.NewDb(); }

        [Fact]
        public void GyOptionsReadByBranchAndBranchZeroDropsTheFilter()
        {
            // Rows: 奇门Url exists only for branch 2, Size only for branch 3, and Flag only for
            // branch 0. Branch 0 finds u2 and 7 from other branches because it drops the branch
            // filter. Branch 3 finds nothing for 奇门Url. Branch 2 gets false for Flag, so a GY
            // option has no fallback to branch 0.
            TestKit.Exec("INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES(2,'奇门Url','u2'),(3,'Size','7'),(0,'Flag','1')");
            Assert.Equal("u2", ECApiUtils.GetGyOptionByBranchId("奇门Url", 2));
            Assert.Equal("u2", ECApiUtils.GetGyOptionByBranchId("奇门Url", 0));
            Assert.True(string.IsNullOrEmpty(ECApiUtils.GetGyOptionByBranchId("奇门Url", 3)));
            Assert.Equal(7, ECApiUtils.GetGyOptionIntByBranchId("Size", 0));
            Assert.True(ECApiUtils.GetGyOptionBoolByBranchId("Flag", 0));
            Assert.False(ECApiUtils.GetGyOptionBoolByBranchId("Flag", 2));
        }

        [Fact]
        public void SaveLogWritesOneGyapiLogRow()
        {
            // A null bill id is stored as an empty string, false as 0, and branch 5 as given.
            // RequstTime is filled even though no time is passed.
            ECApiUtils.SaveLog("orders.upload", null, "{req}", "{resp}", false, "boom", 5);
            DataTable log = TestKit.Query("SELECT ApiName,BillId,RequstBody,ResponseBody,IsSuccee,ExceptionMsg,BranchId,RequstTime FROM GYAPILog");
            Assert.Single(log.Rows);
            Assert.Equal("orders.upload", log.Rows[0]["ApiName"]);
            Assert.Equal("", log.Rows[0]["BillId"]);
            Assert.Equal("boom", log.Rows[0]["ExceptionMsg"]);
            // SQLite hands integers back as long, hence the conversion here and the 5L below.
            Assert.Equal(0L, Convert.ToInt64(log.Rows[0]["IsSuccee"]));
            Assert.Equal(5L, log.Rows[0]["BranchId"]);
            Assert.NotEqual(DBNull.Value, log.Rows[0]["RequstTime"]);
        }

        [Fact]
        public void GoodsInfoBySkusTakesTheCustomersPriceWhereThereIsOne()
        {
            // Goods 1 costs 100 and goods 2 costs 50. Customer C1 settles through account A1,
            // whose DpPriceType is '4'. Goods 1 has a type-4 price of 80 and a type-5 price of 70.
            // Only S1 and S2 are asked for, so S3 stays out of both results.
            TestKit.Exec(@"INSERT INTO ErpGoods(GoodsId,GoodsNo,UnitPrice) VALUES(1,'G1',100),(2,'G2',50);
                INSERT INTO View_GYAPIBarCode(GoodsId,ColorId,SizeId,SpecId,GYSku_code,BarCode,PlatformType) VALUES(1,1,1,0,'S1','B1','聚水潭'),(2,1,1,0,'S2','B2','聚水潭'),(2,1,2,0,'S3','B3','聚水潭');
                INSERT INTO ErpFnSettlementAccount(AccountId,DpPriceType) VALUES('A1','4');
                INSERT INTO ErpCustomer(CustomerId,AccountId) VALUES('C1','A1');
                INSERT INTO ErpGoodsPriceType(GoodsId,PriceId,UnitPrice) VALUES(1,4,80),(1,5,70)");
            DataTable plain = ECApiUtils.GetGoodsInfoBySkus("S1,S2");
            Assert.Equal(2, plain.Rows.Count);
            // With C1, S1 takes its type-4 price of 80 rather than 70 or 100. S2 has no type-4 row
            // and keeps its own unit price of 50.
            DataTable priced = ECApiUtils.GetGoodsInfoBySkus("S1,S2", "C1");
            Assert.Equal(2, priced.Rows.Count);
            Assert.Equal(80m, Convert.ToDecimal(priced.Select("GYSku_code='S1'")[0]["JUnitPrice"]));
            Assert.Equal(50m, Convert.ToDecimal(priced.Select("GYSku_code='S2'")[0]["JUnitPrice"]));
        }

        [Fact]
        public void CheckGoodsInfoNamesTheGoodsWithoutBarcode()
        {
            // An empty table is refused outright. A row without a BarCode makes the message name
            // that row's GoodsNo.
            Assert.Equal("找不到货品信息", Assert.Throws<Exception>(() => ECApiUtils.CheckGoodsInfo(new DataTable())).Message);
            var dt = new DataTable();
            dt.Columns.Add("GoodsNo");
            dt.Columns.Add("BarCode");
            dt.Rows.Add("G1", "B1");
            ECApiUtils.CheckGoodsInfo(dt);
            dt.Rows.Add("G2", null);
            Assert.Equal("存在未对应货品信息：G2", Assert.Throws<Exception>(() => ECApiUtils.CheckGoodsInfo(dt)).Message);
        }

        [Fact]
        public void CheckMainInfoSkipsBillsWithoutMappingOrFromECommerce()
        {
            // The expected messages fix the check order: warehouse, then shop, then bill source.
            // The bill stays 电商 while the shop and then the warehouse are cleared, and each time
            // the earlier check's message wins. Both an empty string and DBNull count as missing.
            var dt = new DataTable();
            dt.Columns.Add("gyWareCode");
            dt.Columns.Add("gyCustCode");
            dt.Columns.Add("BillSource");
            dt.Rows.Add("W1", "C1", "手工");
            Assert.Equal("", BillVerifyHelper.CheckMainInfo(dt));
            dt.Rows[0]["BillSource"] = "电商";
            Assert.Equal("404系统跳过:单据来源-电商-不推送", BillVerifyHelper.CheckMainInfo(dt));
            dt.Rows[0]["gyCustCode"] = "";
            Assert.Equal("404系统跳过:无对应店铺信息", BillVerifyHelper.CheckMainInfo(dt));
            dt.Rows[0]["gyWareCode"] = DBNull.Value;
            Assert.Equal("404系统跳过:无对应仓库信息", BillVerifyHelper.CheckMainInfo(dt));
            // A table without the three columns throws instead of returning a message.
            Assert.Throws<Exception>(() => BillVerifyHelper.CheckMainInfo(new DataTable()));
        }

        [Fact]
        public void ErpOptionsFallBackFromTheBranchToItsParentToBranchZero()
        {
            // Branch 2's parent is 1, and branch 1's parent is 0. Days is set for branches 0 (3)
            // and 1 (5). Branch 2 has no row of its own and gets its parent's 5. Unknown branch 9
            // falls through to branch 0's 3. Auto exists only at branch 0 and still reads true for
            // branch 2.
            TestKit.Exec(@"INSERT INTO EntBranch(BranchId,ParentId) VALUES(1,0),(2,1);
                INSERT INTO ErpOptions(BranchId,Name,Data) VALUES(0,'Days','3'),(1,'Days','5'),(0,'Auto','1'),(0,'Off','')");
            Assert.Equal(5, ECApiUtils.GetOptionIntByBranchId("Days", 2));
            Assert.Equal("3", ECApiUtils.GetOptionByBranchId("Days", 9));
            Assert.True(ECApiUtils.GetOptionBoolByBranchId("Auto", 2));
            // The first Auto value is '1' and reads true; Off holds an empty string and reads
            // false.
            Assert.True(ECApiUtils.GetOptionBoolByFirstValue("Auto"));
            Assert.False(ECApiUtils.GetOptionBoolByFirstValue("Off"));
        }

        [Fact]
        public void GetNoNumbersFromTheBranchRuleAndNeedsARule()
        {
            // The rule for branch 1 has header RC, no date parts, length 4 and current value 14.
            // The next single number is 15, padded to RC0015. A batch of 3 yields 16 to 18 and
            // advances the counter, so the next single number is RC0019. The asserts depend on
            // this order.
            TestKit.Exec("INSERT INTO EntCodingRule(CodingCode,BranchId,Heard,CYMD,CYM,CY,Length,Value) VALUES('ErpReceipt',1,'RC',0,0,0,4,14)");
            Assert.Equal("RC0015", SingletonUtils.GetInstance().GetNo("ErpReceipt", 1));
            Assert.Equal(new List<string> { "RC0016", "RC0017", "RC0018" }, SingletonUtils.GetInstance().GetNo("ErpReceipt", 1, 3));
            Assert.Equal("RC0019", SingletonUtils.GetInstance().GetNo("ErpReceipt", 1));
            // Branch 2 has no coding rule, so GetNo throws rather than inventing a number.
            Assert.Equal("没有产生编码的规则", Assert.Throws<Exception>(() => SingletonUtils.GetInstance().GetNo("ErpReceipt", 2)).Message);
        }

        /// <summary>
        /// The request has one fixed application parameter, so the test can see which values go in
        /// the query string and which go in the form body.
        /// </summary>
        class PingRequest : BaseQimenCloudRequest<QimenCloudResponse>
        {
            public override string GetApiName() => "qimen.ping";
            public override IDictionary<string, string> GetParameters() => new Dictionary<string, string> { { "orderCode", "T1" } };
        }

        [Fact]
        public void QmExecuteLogsSuccessOnlyForCodeOne()
        {
            // The platform answers in turn: first with code 1, then with code 0 and message bad.
            // Both replies sit inside a "response" wrapper that the client strips before reading
            // Code and Message.
            using (var platform = new FakePlatform("{\"response\":{\"code\":\"1\",\"message\":\"ok\"}}", "{\"response\":{\"code\":\"0\",\"message\":\"bad\"}}"))
            {
                // The address has no '?', so the client starts the system parameters with '?'.
                var info = new QimenApiInfo { Url = platform.Url + "/router/qm", AppKey = "k", AppSecret = "s" };
                Assert.Equal("1", QimenUtility.QmExecute(new PingRequest(), 3, "B1", info).Code);
                Assert.Equal("bad", QimenUtility.QmExecute(new PingRequest(), 3, "B2", info).Message);
                // The method travels in the query string, while orderCode forms the whole form
                // body.
                Assert.Contains("method=qimen.ping", (string)platform.Requests[0]["query"]);
                Assert.Equal("orderCode=T1", (string)platform.Requests[0]["body"]);
            }
            // Each call writes one log row, and only the reply with code 1 is marked a success.
            // The failed row keeps the reply message as ExceptionMsg and has the request address
            // appended to its ResponseBody.
            DataTable log = TestKit.Query("SELECT ApiName,BillId,IsSuccee,ExceptionMsg,ResponseBody FROM GYAPILog ORDER BY AutoID");
            Assert.Equal(2, log.Rows.Count);
            Assert.Equal("qimen.ping", log.Rows[0]["ApiName"]);
            Assert.Equal(1L, Convert.ToInt64(log.Rows[0]["IsSuccee"]));
            Assert.Equal(0L, Convert.ToInt64(log.Rows[1]["IsSuccee"]));
            Assert.Equal("bad", log.Rows[1]["ExceptionMsg"]);
            Assert.Contains(",RequestUrl:", (string)log.Rows[1]["ResponseBody"]);
        }
    }
}
