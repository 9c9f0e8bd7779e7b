// 006 Pritalia (E3): each upload, download and pushed bill through the example host against the E3 stand-in.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ECApi.Tests
{
    public class PritaliaTests
    {
        const string Ok = "{\"status\":\"api-success\",\"message\":\"ok\",\"data\":{}}";
        static List<Dictionary<string, string>> Sent;

        public PritaliaTests()
        {
            TestKit.NewDb();
            // goods G1 colour 1 size 1 is E3 sku SKU1; customer C1 = KH1, warehouse W1 = CK1, supplier S1 = GHS1
            TestKit.Exec(@"INSERT INTO ErpGoods(GoodsId,GoodsNo,GoodsName,UnitPrice) VALUES(1,'G1','Shirt',100);
                INSERT INTO View_GYAPIBarCode(GoodsId,ColorId,SizeId,SpecId,BranchId,GYSku_code,GYItem_code,BarCode,PlatformType) VALUES(1,1,1,0,1,'SKU1','G1','B1','百胜E3');
                INSERT INTO GYAPICustomer(GYCode,CustomerId,BranchId,PlatformType) VALUES('KH1','C1',1,'百胜E3');
                INSERT INTO GYAPIWarehouse(GYCode,WarehouseId,BranchId,PlatformType) VALUES('CK1','W1',1,'百胜E3');
                INSERT INTO GYAPISupply(GYCode,SupplyId,BranchId,PlatformType) VALUES('GHS1','S1',1,'百胜E3')");
        }

        /// <summary>The E3 stand-in, with branch 1's E3 settings pointing at it.</summary>
        static FakePlatform E3(params string[] replies)
        {
            var p = new FakePlatform(replies.Length == 0 ? new[] { Ok } : replies);
            TestKit.Exec("DELETE FROM GYAPISetting; DELETE FROM GYAPIOption; INSERT INTO GYAPISetting(BranchId,PlatformType,ApiUrl,Appkey,Secret) VALUES(1,'百胜E3','" + p.Url + "/e3','K','S');"
                + "INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES(1,'奇门Url','" + p.Url + "/qm'),(1,'奇门AppKey','QK'),(1,'奇门AppSecret','QS'),(1,'奇门SessionKey','SK'),(1,'奇门CustomerId','CUS'),(1,'奇门TargetAppKey','TAK')");
            return p;
        }

        /// <summary>Runs the command against E3 answering the replies (ok by default); Sent holds each request's form.</summary>
        static JObject Run(string[] replies, params string[] args)
        {
            using (var p = E3(replies))
            {
                JObject r = TestKit.Run(args.Concat(new[] { "BranchId=1" }).ToArray());
                Sent = p.Requests.Select(q => ((string)q["query"] + "&" + (string)q["body"]).Split('&').Where(kv => kv.Contains('='))
                    .Select(kv => kv.Split('=', 2)).ToDictionary(kv => kv[0], kv => WebUtility.UrlDecode(kv[1]))).ToList();
                return r;
            }
        }

        static JObject Up(string module, string billId, params string[] replies) => Run(replies, "upload", "Pritalia", module, billId);

        static JToken Data(int i = 0) => JToken.Parse(Sent[i]["data"]);

        /// <summary>A bill in table (id column idCol) with one line: goods 1, colour 1, size 1, qty pieces.</summary>
        static void Bill(string table, string idCol, string id, string cols, string vals, int qty = 5)
        {
            string goodsCol = idCol.Substring(0, idCol.Length - 2) + "GoodsId";
            TestKit.Exec($"INSERT INTO {table}({idCol},{cols}) VALUES('{id}',{vals});"
                + $"INSERT INTO {table}Goods({goodsCol},{idCol},GoodsId) VALUES('{id}-1','{id}',1);"
                + $"INSERT INTO {table}GoodsDetail({goodsCol},ColorId,SizeId,SpecId,Quantity) VALUES('{id}-1',1,1,0,{qty})");
        }

        static void AssertOk(JObject r, string serviceType)
        {
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal(serviceType, Sent.Last()["serviceType"]);
            DataTable log = TestKit.Query("SELECT ApiName,IsSuccee FROM GYAPILog ORDER BY AutoID DESC LIMIT 1");
            Assert.Equal(serviceType, log.Rows[0]["ApiName"]);
        }

        // ---- uploads: kctzd.add (stock adjustments) ----

        [Fact]
        public void CustomerStockAdjustRejectedDeliveryNegatesAndSuffixesTheBill()
        {
            Bill("ErpCustStockAdjust", "StockAdjustID", "SA1", "CustomerId,BranchId,CodingCodeText,CreateUserName", "'C1',1,'拒收-释放库存','u'");
            AssertOk(Up("CustomerStockAdjust", "SA1"), "kctzd.add");
            Assert.Equal("SA1-1", (string)Data()[0]["djbh"]);
            Assert.Equal("KH1", (string)Data()[0]["ckCode"]);
            Assert.Equal(-5, (int)Data()[0]["sku"][0]["number"]);
        }

        [Fact]
        public void CustPurchaseReturnSendsSkuAndNumber()
        {
            Bill("ErpCustPurchaseReturn", "CustPurchaseReturnId", "CP1", "CustomerId,BranchId,CreateUserName", "'C1',1,'u'");
            AssertOk(Up("CustPurchaseReturn", "CP1"), "kctzd.add");
            Assert.Equal("SKU1", (string)Data()[0]["sku"][0]["sku"]);
            Assert.Equal(5, (int)Data()[0]["sku"][0]["number"]);
        }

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

        [Fact]
        public void SupplyStockAdjustIsSentAtTheSuppliersCode()
        {
            Bill("ErpSupplyStockAdjust", "StockAdjustID", "SS1", "SupplyId,BranchId", "'S1',1");
            AssertOk(Up("SupplyStockAdjust", "SS1"), "kctzd.add");
            Assert.Equal("GHS1", (string)Data()[0]["ckCode"]);
        }

        // ---- uploads: notices (cgthtzd.add), purchase, wholesale returns ----

        [Fact]
        public void CustomerSortingInstructionAndPuReturnNoticeSendReturnNotices()
        {
            Bill("ErpSorting", "SortingID", "SO1", "WarehouseId,CustomerId,BranchId", "'W1','C1',1");
            AssertOk(Up("CustomerSorting", "SO1"), "cgthtzd.add");
            Assert.Equal("SO1", (string)Data()[0]["djbh"]);
            Assert.Equal("SKU1", (string)Data()[0]["sku"][0]["sku"]);
            Bill("ErpInstruction", "InstructionId", "IN1", "OutItemId,Type,BranchId,CreateTime", "'W1',1,1,'2026-01-02'");
            AssertOk(Up("Instruction1", "IN1"), "cgthtzd.add");
            Assert.Equal("CK1", (string)Data()[0]["ckCode"]);
            Bill("ErpPuReturnNotice", "PuReturnNoticeId", "PN1", "WarehouseId,SupplyId,BranchId,CreateTime", "'W1','S1',1,'2026-01-02'");
            AssertOk(Up("PuReturnNotice", "PN1"), "cgthtzd.add");
            Assert.Equal(5, (int)Data()[0]["sku"][0]["sl"]);
        }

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

        [Fact]
        public void ReceiptCustomerAndShopReturnSendWholesaleReturns()
        {
            Bill("ErpReceipt", "ReceiptId", "RC1", "WarehouseId,CustomerId,BranchId,ReceiptDate,CreateTime,Type", "'W1','C1',1,'2026-01-02','2026-01-02',3");
            AssertOk(Up("ReceiptCustomerReturn", "RC1"), "pfthd.add");
            Assert.Equal("RC1", (string)Data()["djbh"]);
            AssertOk(Up("ReceiptShopReturn", "RC1"), "pfthd.add");
        }

        [Fact]
        public void WareDeliverySendsAWholesaleDelivery()
        {
            Bill("ErpDelivery", "DeliveryId", "DE1", "WarehouseId,CustomerId,BranchId,DeliveryDate,ManualNo", "'W1','C1',1,'2026-01-02','M1'");
            AssertOk(Up("WareDelivery", "DE1"), "pfxhd.add");
        }
    }
}
