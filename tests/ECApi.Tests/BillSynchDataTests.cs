// 003 BillSynchData: the bills no platform upload reads, through the host's data command.
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ECApi.Tests
{
    /// <summary>
    /// Each test seeds bills, runs the host's data command for one module and bill id, and reads
    /// back the JSON tables it returns. A SynchPlatform argument picks which platform's codes are
    /// mapped in.
    /// </summary>
    public class BillSynchDataTests
    {
        // One goods SKU mapped for 管易 and the customer and warehouse mapped for 管易 and 聚水潭.
        const string Mapping = @"INSERT INTO ErpGoods(GoodsId,GoodsNo) VALUES(1,'G1');
            INSERT INTO View_GYAPIBarCode(GoodsId,ColorId,SizeId,SpecId,GYSku_code,BarCode,PlatformType) VALUES(1,1,1,0,'S1','B1','管易');
            INSERT INTO GYAPICustomer(GYCode,CustomerId,PlatformType) VALUES('GC','C1','管易'),('JC','C1','聚水潭');
            INSERT INTO GYAPIWarehouse(GYCode,WarehouseId,PlatformType) VALUES('GW','W1','管易'),('JW','W1','聚水潭');";

        public BillSynchDataTests() { TestKit.NewDb(); }

        /// <summary>
        /// The run result carries Datas as a JSON string, not an object, hence the second parse.
        /// "data" is put ahead of the caller's arguments.
        /// </summary>
        static JObject Data(params string[] args)
        {
            return JObject.Parse((string)TestKit.Run(new[] { "data" }.Concat(args).ToArray())["Datas"]);
        }

        [Fact]
        public void BaseSizeReturnsTheEnabledSizes()
        {
            // Size L is disabled and dropped. SizeClass comes back under the name SizeRemark.
            TestKit.Exec("INSERT INTO ErpBaseGoodsSize(SizeCode,Size,SizeClass,IsEnable) VALUES('M','M码','上装',1),('L','L码','上装',0)");
            var rows = (JArray)Data("BaseSize", "0")["dtMainData"];
            Assert.Single(rows);
            Assert.Equal("M码", (string)rows[0]["Size"]);
            Assert.Equal("上装", (string)rows[0]["SizeRemark"]);
        }

        [Fact]
        public void BaseYearsReturnsTheTopLevelYearsOnly()
        {
            // A parent of 0 and a NULL parent both count as top level. Y24S hangs under year 1 and
            // is left out.
            TestKit.Exec("INSERT INTO ErpBaseGoodsTimeCategory(TimeCategoryId,ParentId,TimeCategoryCode,TimeCategoryName) VALUES(1,0,'Y24','2024'),(2,NULL,'Y25','2025'),(3,1,'Y24S','春')");
            var rows = (JArray)Data("BaseYears", "0")["dtMainData"];
            Assert.Equal(new[] { "Y24", "Y25" }, rows.Select(r => (string)r["TimeCategoryCode"]).OrderBy(c => c));
        }

        [Fact]
        public void CustomerReceiptSumsTheLinesOfOneSkuAndMapsThePlatformCodes()
        {
            // Lines g1 and g2 carry the same goods, colour, size and spec. They come back as one
            // detail row with quantity 2 + 3 = 5, and the test expects price 12, which is g2's
            // price. SynchPlatform 管易 selects GW and GC over JW and JC.
            TestKit.Exec(Mapping + @"INSERT INTO ErpCustReceipt(ReceiptID,WarehouseId,CustomerId,BranchId) VALUES('R1','W1','C1',1);
                INSERT INTO ErpCustReceiptGoods(ReceiptGoodsID,ReceiptID,GoodsId,Price) VALUES('g1','R1',1,10),('g2','R1',1,12);
                INSERT INTO ErpCustReceiptGoodsDetail(ReceiptGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES('g1',1,1,0,2),('g2',1,1,0,3)");
            var datas = Data("CustomerReceipt", "R1", "SynchPlatform=管易");
            Assert.Equal("GW", (string)datas["dtMainData"][0]["gyWareCode"]);
            Assert.Equal("GC", (string)datas["dtMainData"][0]["gyCustCode"]);
            var detail = (JArray)datas["dtDetailData"];
            Assert.Single(detail);
            Assert.Equal(5m, (decimal)detail[0]["Quantity"]);
            Assert.Equal(12m, (decimal)detail[0]["Price"]);
            Assert.Equal("S1", (string)detail[0]["SkuCode"]);
        }

        [Fact]
        public void CustomerRetailCarriesTheSettlementAccountType()
        {
            // AccountType reaches the retail bill through customer C1's settlement account A1.
            // Under 聚水潭 the shop code is JC. The line price is the retail price of 88.
            TestKit.Exec(Mapping + @"INSERT INTO ErpFnSettlementAccount(AccountId,AccountType) VALUES('A1','自营');
                INSERT INTO ErpCustomer(CustomerId,AccountId) VALUES('C1','A1');
                INSERT INTO ErpRetail(RetailID,CustomerId) VALUES('T1','C1');
                INSERT INTO ErpRetailGoods(RetailGoodsID,RetailID,GoodsId,RetailPrice) VALUES('g1','T1',1,88);
                INSERT INTO ErpRetailGoodsDetail(RetailGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES('g1',1,1,0,1)");
            var datas = Data("CustomerRetail", "T1", "SynchPlatform=聚水潭");
            Assert.Equal("自营", (string)datas["dtBillData"][0]["AccountType"]);
            Assert.Equal("JC", (string)datas["dtBillData"][0]["gyCustCode"]);
            Assert.Equal(88m, (decimal)datas["dtDetailData"][0]["Price"]);
        }

        [Fact]
        public void CustomerReturnNoticeKeepsLinesThePlatformHasNoCodeFor()
        {
            // The SKU is mapped only for 管易. Under 聚水潭 the line is still returned with GoodsNo G1
            // and a null SkuCode rather than dropped. Main and detail rows come back as Item1 and
            // Item2.
            TestKit.Exec(Mapping + @"INSERT INTO ErpReturnNotice(ReturnNoticeID,CustomerId,WarehouseId) VALUES('N1','C1','W1');
                INSERT INTO ErpReturnNoticeGoods(ReturnNoticeGoodsID,ReturnNoticeID,GoodsId,Price) VALUES('g1','N1',1,9);
                INSERT INTO ErpReturnNoticeGoodsDetail(ReturnNoticeGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES('g1',1,1,0,4)");
            var datas = Data("CustomerReturnNotice", "N1", "SynchPlatform=聚水潭");
            Assert.Equal("JC", (string)datas["Item1"][0]["gyCustCode"]);
            var detail = (JArray)datas["Item2"];
            Assert.Single(detail);
            Assert.Equal("G1", (string)detail[0]["GoodsNo"]);
            Assert.Equal(JTokenType.Null, detail[0]["SkuCode"].Type);
        }
    }
}
