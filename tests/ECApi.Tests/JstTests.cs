// 008 Jst: each job through the example host against the platform stand-in, then the rules it rests on.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ECApi.Tests
{
    /// <summary>
    /// Every test builds its own database through Jst, so no rows are shared between tests. The
    /// FakePlatform answers each request with the next scripted reply.
    /// </summary>
    public class JstTests
    {
        /// <summary>
        /// Code 0 is the success reply. The refusal tests use non-zero codes such as 100 and 120.
        /// </summary>
        const string Ok = "{\"code\":0,\"msg\":\"ok\"}";
        // one goods (SKU1 = goods 1), a shop 10 (customer C1), a trade T1, warehouses 12_1 (W1) and 12_2 (W2), numbering and workflow
        const string Seed = @"INSERT INTO ErpGoods(GoodsId,GoodsNo,GoodsName,UnitPrice) VALUES(1,'G1','Shirt',10);
INSERT INTO View_GYAPIBarCode(GoodsId,SizeId,SpecId,ColorId,BranchId,GYItem_name,GYBarcode,GYSku_code,GYItem_code,BarCode,PlatformType) VALUES(1,1,1,1,1,'Shirt','B1','SKU1','G1','B1','聚水潭');
INSERT INTO GYAPICustomer(GYCode,GYName,CustomerId,BranchId,PlatformType) VALUES('10','shop','C1',1,'聚水潭');
INSERT INTO ECTrade(TradeId,BranchId,CustomerId,TradeTime) VALUES('T1',1,'C1','2026-01-02');
INSERT INTO GYAPIWarehouse(GYCode,GYName,WarehouseId,BranchId,PlatformType) VALUES('12_1','wh','W1',1,'聚水潭'),('12_2','wh2','W2',1,'聚水潭');
INSERT INTO EntWorkflow(WorkflowId,BranchId,WorkflowName) VALUES(5,1,'默认流程');
INSERT INTO EntCodingRule(CodingCode,BranchId,Heard,CYMD,CYM,CY,Length,Value) VALUES('ErpStockAdjust',1,'SA',0,0,0,4,0),('ErpReceipt',1,'RC',0,0,0,4,0),('ErpOutbound',1,'OB',0,0,0,4,0),('ErpNetSaleSendBill',1,'NS',0,0,0,4,0),('ErpDelivery',1,'DL',0,0,0,4,0);";

        /// <summary>A fresh database with the seed rows and the branch's Jst settings pointing at a new platform stand-in.</summary>
        static FakePlatform Jst(string seed, params string[] replies)
        {
            // The database is built first and the FakePlatform started next, because the settings
            // rows below need its Url.
            TestKit.NewDb();
            var fp = new FakePlatform(replies);
            // ApiUrl points plain calls at /open/api. The four option rows give the qimen path
            // /qm, the app key ak, the secret and the customer id cust, which the qimen tests see
            // in the query and body. The caller owns the returned platform and disposes it.
            TestKit.Exec(Seed + seed + "INSERT INTO GYAPISetting(BranchId,PlatformType,ApiUrl,Appkey,Secret,Sessionkey) VALUES(1,'聚水潭','" + fp.Url + "/open/api','pid','pkey','tok');"
                + "INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES(1,'奇门Url','" + fp.Url + "/qm'),(1,'奇门AppKey','ak'),(1,'奇门AppSecret','sec'),(1,'奇门CustomerId','cust');");
            return fp;
        }

        /// <summary>
        /// Puts Jst second and appends BranchId=1. For example, Run("upload", "ECReturn", "R1")
        /// runs upload Jst ECReturn R1 BranchId=1.
        /// </summary>
        static JObject Run(params string[] args) => TestKit.Run(new[] { args[0], "Jst" }.Concat(args.Skip(1)).Concat(new[] { "BranchId=1" }).ToArray());
        static JToken Body(FakePlatform fp, int i = 0) => JToken.Parse((string)fp.Requests[i]["body"]);
        /// <summary>
        /// Takes the first query pair, such as method=refresh.token, so it relies on the method
        /// being sent first.
        /// </summary>
        static string Method(FakePlatform fp, int i = 0) => ((string)fp.Requests[i]["query"]).Split('&')[0];
        /// <summary>
        /// Datas comes back as a JSON string inside the result, so it is parsed again before the
        /// array is taken by key.
        /// </summary>
        static JArray Data(JObject r, string key) => (JArray)JObject.Parse((string)r["Datas"])[key];
        static object Scalar(string sql) => TestKit.Query(sql).Rows[0][0];
        /// <summary>
        /// A single page with has_next false, so a download stops after one request. rows names the
        /// array key: datas by default, inventorys for the stock list.
        /// </summary>
        static string Page(string items, string rows = "datas") => "{\"code\":0,\"msg\":\"ok\",\"has_next\":false,\"" + rows + "\":[" + items + "]}";

        // ---- uploads ----

        [Fact]
        public void RefreshToken_PostsSignedCallAndLogsIt()
        {
            // The refresh call sends an empty JSON object as its body. The reply's msg becomes
            // errorDesc, and the call is logged under its method name.
            using var fp = Jst("", "{\"code\":0,\"msg\":\"刷新成功\",\"data\":{\"expired_date\":\"2027-01-01\"}}");
            var r = Run("upload", "RefreshToken", "X");
            Assert.Equal("刷新成功", (string)r["errorDesc"]);
            Assert.Equal("method=refresh.token", Method(fp));
            Assert.Equal("{}", (string)fp.Requests[0]["body"]);
            Assert.Equal("refresh.token", Scalar("SELECT ApiName FROM GYAPILog WHERE IsSuccee = 1"));
        }

        [Fact]
        public void ECTradeClose_CancelsTheUploadedOrder()
        {
            // The TradeOrders bill log row marks T1 as uploaded. shop_id 10 comes from the
            // GYAPICustomer row that maps C1.
            using var fp = Jst("INSERT INTO GYAPIBillLog(ModuleId,ItemNo) VALUES('TradeOrders','T1');", Ok);
            Assert.Equal("操作成功", (string)Run("upload", "ECTradeClose", "T1")["errorDesc"]);
            Assert.Equal("method=jushuitan.orders.cancel", Method(fp));
            Assert.Equal("[{\"shop_id\":10,\"so_id\":\"T1\"}]", Body(fp).ToString(Newtonsoft.Json.Formatting.None));
        }

        [Fact]
        public void ECTradeClose_NeverUploaded_SkipsWithNothingSent()
        {
            // There is no bill log row, so the upload succeeds with a skip message and sends
            // nothing.
            using var fp = Jst("", Ok);
            var r = Run("upload", "ECTradeClose", "T1");
            Assert.True((bool)r["IsSuccess"]);
            Assert.Equal("单据未上传，跳过", (string)r["errorDesc"]);
            Assert.Empty(fp.Requests);
        }

        [Fact]
        public void ECNetSaleSendBillCancel_CancelsBySaleBill_ElseByTrade()
        {
            // One sale bill S1 for trade T1, with a different bill log row in each block.
            const string bill = "INSERT INTO ErpNetSaleSendBill(SaleSendBillId,TradeId,CustomerId,BranchId) VALUES('S1','T1','C1',1);";
            // With S1 itself logged, the cancel goes out under so_id S1.
            using (var fp = Jst(bill + "INSERT INTO GYAPIBillLog(ModuleId,ItemNo) VALUES('ECNetSaleSendBill','S1');", Ok))
            {
                Assert.True((bool)Run("upload", "ECNetSaleSendBillCancel", "S1")["IsSuccess"]);
                Assert.Equal("S1", (string)Body(fp)[0]["so_id"]);
            }
            // With only the trade logged, the cancel falls back to so_id T1.
            using (var fp = Jst(bill + "INSERT INTO GYAPIBillLog(ModuleId,ItemNo) VALUES('TradeOrders','T1');", Ok))
            {
                Run("upload", "ECNetSaleSendBillCancel", "S1");
                Assert.Equal("T1", (string)Body(fp)[0]["so_id"]);
            }
        }

        /// <summary>
        /// R1 is an agreed return of 2 pieces at 10, for a refund of 20, and trade T1 is marked
        /// uploaded.
        /// </summary>
        const string Return = @"INSERT INTO ECReturn(ReturnId,TradeId,Type,Status,ReturnAmount,Remark) VALUES('R1','T1',1,'已同意',20,'rm');
INSERT INTO ECReturnDetail(ReturnId,GoodsId,ColorId,SizeId,SpecId,DiscountPrice,Quantity) VALUES('R1',1,1,1,1,10,2);
INSERT INTO GYAPIBillLog(ModuleId,ItemNo) VALUES('TradeOrders','T1');";

        [Fact]
        public void ECReturnRefund_CancelsAWhollyReturnedTrade()
        {
            using var fp = Jst(Return + "INSERT INTO ECTradeDetail(TradeId,GoodsId,ColorId,SizeId,SpecId,Quantity) VALUES('T1',1,1,1,1,2),('T1',1,1,1,1,-2);", Ok);
            Assert.Equal("操作成功", (string)Run("upload", "ECReturnRefund", "R1")["errorDesc"]);
            Assert.Equal("[{\"shop_id\":10,\"so_id\":\"T1\"}]", Body(fp).ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>
        /// The first change moves the return out of the agreed status. The second leaves the trade
        /// a net 1 piece from 2 and -1. In both cases nothing is sent.
        /// </summary>
        [Theory]
        [InlineData("UPDATE ECReturn SET Status = '拒绝申请';", "单据未同意，跳过")]
        [InlineData("INSERT INTO ECTradeDetail(TradeId,GoodsId,ColorId,SizeId,SpecId,Quantity) VALUES('T1',1,1,1,1,2),('T1',1,1,1,1,-1);", "单据未全部退货，跳过")]
        public void ECReturnRefund_SkipsUnagreedOrPartReturns(string change, string message)
        {
            using var fp = Jst(Return + change, Ok);
            Assert.Equal(message, (string)Run("upload", "ECReturnRefund", "R1")["errorDesc"]);
            Assert.Empty(fp.Requests);
        }

        [Fact]
        public void ECReturn_UploadsTheAftersale_ShopFromTheBranchOption()
        {
            // The branch option row gives shop_id 77, overriding the customer mapping's 10. The
            // item amount 20 is 2 pieces times the DiscountPrice of 10.
            using var fp = Jst(Return + "INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES(1,'电商店铺编号','77');", Ok);
            Assert.Equal("操作成功", (string)Run("upload", "ECReturn", "R1")["errorDesc"]);
            Assert.Equal("method=aftersale.upload", Method(fp));
            var item = Body(fp)[0];
            Assert.Equal(77, (int)item["shop_id"]);
            Assert.Equal("R1|T1|20", item["outer_as_id"] + "|" + item["so_id"] + "|" + item["refund"]);
            Assert.Equal("SKU1|2|20", item["items"][0]["sku_id"] + "|" + item["items"][0]["qty"] + "|" + item["items"][0]["amount"]);
        }

        [Fact]
        public void CustomerReturn_UploadsAnInMovementToTheSplitWarehouse()
        {
            // W2 maps to 12_2, which the body splits into wms_co_id 12 and warehouse 2. The
            // movement type is in.
            using var fp = Jst(@"INSERT INTO ErpCustomer(CustomerId,CustomerName) VALUES('C1','Shop One');
INSERT INTO ErpReturn(ReturnID,ReturnDate,BranchId,WarehouseId,CustomerId,Remark) VALUES('RT1','2026-01-05',1,'W2','C1','back');
INSERT INTO ErpReturnGoods(ReturnGoodsID,ReturnID,GoodsId,Price) VALUES('RG1','RT1',1,10);
INSERT INTO ErpReturnGoodsDetail(ReturnGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES('RG1',1,1,1,2);", Ok);
            Assert.Equal("操作成功", (string)Run("upload", "CustomerReturn", "RT1")["errorDesc"]);
            Assert.Equal("method=jushuitan.otherinout.upload", Method(fp));
            var b = Body(fp);
            Assert.Equal("12|2|in|RT1|SKU1", b["wms_co_id"] + "|" + b["warehouse"] + "|" + b["type"] + "|" + b["external_id"] + "|" + b["items"][0]["sku_id"]);
        }

        /// <summary>
        /// The purchase receives into W9, which Seed does not map. Each test adds the 12_3 mapping
        /// for W9 or leaves it out.
        /// </summary>
        const string Purchase = @"INSERT INTO ErpPurchase(PurchaseID,SupplyId,PurchaseDate,Remark,BranchId,ReceiptWareId) VALUES('P1','SP1','2026-01-03','pr',1,'W9');
INSERT INTO GYAPISupply(GYCode,GYName,SupplyId,BranchId,PlatformType) VALUES('7','sup','SP1',1,'聚水潭');
INSERT INTO ErpPurchaseGoods(PurchaseGoodsId,PurchaseId,GoodsId,Price) VALUES('PG1','P1',1,8);
INSERT INTO ErpPurchaseGoodsDetail(PurchaseGoodsId,ColorId,SizeId,SpecId,Quantity) VALUES('PG1',1,1,1,3);";

        [Fact]
        public void PurchaseOrder_UploadsThePurchase()
        {
            using var fp = Jst(Purchase + "INSERT INTO GYAPIWarehouse(GYCode,GYName,WarehouseId,BranchId,PlatformType) VALUES('12_3','wh','W9',1,'聚水潭');", Ok);
            Assert.Equal("操作成功", (string)Run("upload", "PurchaseOrder", "P1")["errorDesc"]);
            // Compared as an exact string, so key order and formats matter. po_date gets a time
            // part, wms_co_id 12 comes from 12_3, supplier_id 7 comes from GYAPISupply, price is
            // written as 8.0, and remark joins a fixed prefix, the purchase id and its remark.
            Assert.Equal("{\"po_date\":\"2026-01-03 00:00:00\",\"wms_co_id\":12,\"tax_rate\":0,\"remark\":\"华信采购推送;P1,pr\",\"supplier_id\":7,\"external_id\":\"P1\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":3,\"price\":8.0,\"remark\":\"\"}]}",
                (string)fp.Requests[0]["body"]);
        }

        [Fact]
        public void PurchaseOrder_WithoutWarehouseMapping_IsSkippedUnsent()
        {
            // Without a W9 mapping, the upload fails with the skip message before any request is
            // made.
            using var fp = Jst(Purchase, Ok);
            var r = Run("upload", "PurchaseOrder", "P1");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal("404系统跳过:无对应仓库信息", (string)r["errorDesc"]);
            Assert.Empty(fp.Requests);
        }

        [Fact]
        public void PlatformRefusal_IsTheResultAndTheLog()
        {
            // The platform answers with code 100 and a message.
            using var fp = Jst(Purchase + "INSERT INTO GYAPIWarehouse(GYCode,GYName,WarehouseId,BranchId,PlatformType) VALUES('12_3','wh','W9',1,'聚水潭');", "{\"code\":100,\"msg\":\"供应商不存在\"}");
            var r = Run("upload", "PurchaseOrder", "P1");
            Assert.False((bool)r["IsSuccess"]);
            Assert.Equal("供应商不存在", (string)r["errorDesc"]);
            var log = TestKit.Query("SELECT ApiName, BillId, IsSuccee, ExceptionMsg FROM GYAPILog").Rows[0];
            // The log row records the method, bill id, a failure flag and the platform's message.
            Assert.Equal("jushuitan.purchase.upload|P1|0|供应商不存在", string.Join("|", log.ItemArray));
        }

        [Fact]
        public void TradeOrders_UploadsTheOrderAndKeepsItsId()
        {
            // The reply pairs o_id O9 with so_id T1. The host writes O9 back onto the trade lines.
            using var fp = Jst("INSERT INTO ECTradeDetail(TradeId,GoodsId,ColorId,SizeId,SpecId,Quantity,DiscountPrice) VALUES('T1',1,1,1,1,2,10);",
                "{\"code\":0,\"msg\":\"ok\",\"datas\":[{\"o_id\":\"O9\",\"so_id\":\"T1\"}]}");
            Assert.Equal("操作成功", (string)Run("upload", "TradeOrders", "T1")["errorDesc"]);
            var o = Body(fp)[0];
            // pay_amount 20 is 2 pieces times 10.
            Assert.Equal("T1|10|20|SKU1|2|T100001", o["so_id"] + "|" + o["shop_id"] + "|" + o["pay_amount"] + "|" + o["items"][0]["sku_id"] + "|" + o["items"][0]["qty"] + "|" + o["items"][0]["outer_oi_id"]);
            Assert.Equal("O9", Scalar("SELECT xxCode FROM ECTradeDetail"));
        }

        /// <summary>
        /// A 3-piece line with a return of 1. A pending return reports refund_qty 1 as waiting, and
        /// an agreed return reports it as success. A refused return reports refund_qty 0 with an
        /// empty status. qty stays 3 in every case.
        /// </summary>
        [Theory]
        [InlineData("已发起", "3|1|waiting")]
        [InlineData("同意退货", "3|1|success")]
        [InlineData("拒绝申请", "3|0|")]
        public void TradeOrders_ReportsPendingOrDoneRefunds_ElseSendsWhatRemains(string status, string line)
        {
            using var fp = Jst("INSERT INTO ECTradeDetail(TradeId,GoodsId,ColorId,SizeId,SpecId,Quantity,DiscountPrice) VALUES('T1',1,1,1,1,3,10);"
                + "INSERT INTO ECReturn(ReturnId,TradeId,Status) VALUES('R1','T1','" + status + "');INSERT INTO ECReturnDetail(ReturnId,GoodsId,ColorId,SizeId,SpecId,Quantity) VALUES('R1',1,1,1,1,1);", Ok);
            Run("upload", "TradeOrders", "T1");
            var i = Body(fp)[0]["items"][0];
            Assert.Equal(line, i["qty"] + "|" + i["refund_qty"] + "|" + i["refund_status"]);
        }

        [Fact]
        public void TradeOrders_ReportsARefundOnTheLineOfItsPriceOnly()
        {
            // Two lines of the same SKU priced 10 and 8, with a return line priced 8.
            using var fp = Jst("INSERT INTO ECTradeDetail(TradeId,GoodsId,ColorId,SizeId,SpecId,Quantity,DiscountPrice) VALUES('T1',1,1,1,1,1,10),('T1',1,1,1,1,1,8);"
                + "INSERT INTO ECReturn(ReturnId,TradeId,Status) VALUES('R1','T1','已发起');INSERT INTO ECReturnDetail(ReturnId,GoodsId,ColorId,SizeId,SpecId,Quantity,DiscountPrice) VALUES('R1',1,1,1,1,1,8);", Ok);
            Run("upload", "TradeOrders", "T1");
            // Only the line whose price matches the return line gets refund_qty 1. The assertion
            // also fixes the item order: the 8 line comes first.
            Assert.Equal("8|1,10|0", string.Join(",", Body(fp)[0]["items"].Select(i => (decimal)i["base_price"] + "|" + i["refund_qty"])));
        }

        /// <summary>
        /// SO1 sorts 4 pieces at 9 from W1 to customer C1.
        /// </summary>
        const string Sorting = @"INSERT INTO ErpSorting(SortingID,SortingDate,BranchId,WarehouseId,CustomerId,Remark) VALUES('SO1','2026-01-04',1,'W1','C1','r');
INSERT INTO ErpSortingGoods(SortingGoodsID,SortingID,GoodsId,Price) VALUES('SG1','SO1',1,9);
INSERT INTO ErpSortingGoodsDetail(SortingGoodsID,ColorId,SizeId,SpecId,Quantity) VALUES('SG1',1,1,1,4);";

        [Fact]
        public void CustomerSorting_WithoutMember_UploadsAStockTransfer()
        {
            // With no member row, a stock transfer is uploaded. The reply's datas pair is
            // flattened into the result code. go_co_id 12 comes from W1's 12_1, and link_co_id 10
            // from C1's shop.
            using var fp = Jst(Sorting, "{\"code\":0,\"msg\":\"ok\",\"datas\":[{\"id\":55,\"so_id\":\"SO1\"}]}");
            Assert.Equal("id:55;so_id:SO1", (string)Run("upload", "CustomerSorting", "SO1")["code"]);
            Assert.Equal("method=allocate.kc.upload", Method(fp));
            var t = Body(fp)[0];
            Assert.Equal("SO1|12|10|SKU1|4", t["so_id"] + "|" + t["go_co_id"] + "|" + t["link_co_id"] + "|" + t["items"][0]["sku_id"] + "|" + t["items"][0]["qty"]);
        }

        [Fact]
        public void CustomerSorting_WithMember_UploadsAnOrderToTheMember()
        {
            // The member row turns the sorting into an order for that member. pay_amount 36 is 4
            // pieces times 9.
            using var fp = Jst(Sorting + "INSERT INTO GYAPICustomerVip(CustomerId,PlatformType,GYVipCode,GYVipName,GYReceiver_mobile,GYReceiver_address) VALUES('C1','聚水潭','V1','Ann','138','road');", Ok);
            Assert.True((bool)Run("upload", "CustomerSorting", "SO1")["IsSuccess"]);
            Assert.Equal("method=jushuitan.orders.upload", Method(fp));
            var o = Body(fp)[0];
            Assert.Equal("SO1|V1|Ann|road|36", o["so_id"] + "|" + o["shop_buyer_id"] + "|" + o["receiver_name"] + "|" + o["receiver_address"] + "|" + o["pay_amount"]);
        }

        [Fact]
        public void WarehouseStockAll_UploadsAConfirmedCount()
        {
            // 7 pieces in W2, whose 12_2 mapping splits into wms_co_id 12 and warehouse 2. The
            // count is sent as check with is_confirm true.
            using var fp = Jst(@"UPDATE ErpGoods SET IsOnlineGoods = 1;
INSERT INTO ErpWarehouseStock(StockId,WarehouseId,GoodsId) VALUES('K1','W2',1);
INSERT INTO ErpWarehouseStockDetail(StockId,ColorId,SizeId,SpecId,Quantity) VALUES('K1',1,1,1,7);", Ok);
            Assert.Equal("操作成功", (string)Run("upload", "WarehouseStockAll", "W2")["errorDesc"]);
            var b = Body(fp);
            Assert.Equal("method=jushuitan.inventory.upload", Method(fp));
            Assert.Equal("12|check|True|2|SKU1|7", b["wms_co_id"] + "|" + b["type"] + "|" + b["is_confirm"] + "|" + b["data"][0]["warehouse"] + "|" + b["data"][0]["items"][0]["sku_id"] + "|" + b["data"][0]["items"][0]["qty"]);
        }

        [Fact]
        public void GoodsInfo_UploadsSkusInFiftiesAndRebuildsTheBarcodes()
        {
            // 51 sizes of one goods: two calls, 50 and 1
            using var fp = Jst(@"UPDATE ErpGoods SET IsOnlineGoods = 1, IsHasSku = 1;
INSERT INTO ErpGoodsColor(GoodsId,ColorId,ColorCode,ColorDesc,IsEnable) VALUES(1,1,'01','Red',1);
INSERT INTO ErpGoodsSpec(GoodsId,SpecId,SpecName,IsEnable) VALUES(1,1,'0',1);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 51)
INSERT INTO ErpBaseGoodsSize(SizeId,Size,SizeCode) SELECT i, 'S' || i, 'S' || i FROM n;
INSERT INTO ErpGoodsSize(GoodsId,SizeId,Size,IsEnable) SELECT 1, SizeId, Size, 1 FROM ErpBaseGoodsSize;
INSERT INTO vErpBarCodeGb(GoodsId,ColorId,SizeId,SpecId,BarCode) SELECT 1, 1, SizeId, 1, 'B' || SizeId FROM ErpBaseGoodsSize;
INSERT INTO ErpBarCode(BarCode,GoodsId,ColorId,SizeId,SpecId) SELECT 'B' || SizeId, 1, 1, SizeId, 1 FROM ErpBaseGoodsSize;", Ok, Ok);
            // Two Ok replies are scripted, one for each batch.
            Assert.Equal("操作成功", (string)Run("upload", "GoodsInfo", "1", "GoodsIds=1")["errorDesc"]);
            Assert.Equal("method=jushuitan.itemsku.upload", Method(fp));
            // 51 SKUs split into batches of 50 and 1.
            Assert.Equal(new[] { 50, 1 }, fp.Requests.Select(q => JObject.Parse((string)q["body"])["items"].Count()));
            // properties_value joins the colour description and the size.
            Assert.Equal("Red;S1", (string)Body(fp)["items"][0]["properties_value"]);
            // Both the barcode rows and the view that joins them end up with one row per size.
            Assert.Equal(51L, Scalar("SELECT COUNT(*) FROM GYAPIBarCode WHERE GoodsSN = 'G1' AND PlatformType = '聚水潭'"));
            Assert.Equal(51L, Scalar("SELECT COUNT(*) FROM View_GYAPIBarCode"));
        }

        [Fact]
        public void WarehouseStockAdjust_DoesNotUpload()
        {
            using var fp = Jst("", Ok);
            // This module has no upload, so nothing is sent.
            Assert.Equal("不支持上传", (string)Run("upload", "WarehouseStockAdjust", "X")["errorDesc"]);
            Assert.Empty(fp.Requests);
        }

        // ---- downloads ----

        [Fact]
        public void CustomerInfo_ListsShops_AtMost100APage()
        {
            // The second shop has no nick, which becomes an empty GyNick.
            using var fp = Jst("", Page("{\"shop_id\":10,\"shop_name\":\"S1\",\"nick\":\"n1\"},{\"shop_id\":11,\"shop_name\":\"S2\"}"));
            var r = Run("download", "CustomerInfo", "PageIndex=2", "PageSize=500");
            Assert.Equal("10,S1,n1|11,S2,", string.Join("|", Data(r, "BillData").Select(x => x["GyCode"] + "," + x["GyName"] + "," + x["GyNick"])));
            Assert.Equal("method=shops.query", Method(fp));
            // PageIndex passes through, but the requested PageSize of 500 is sent as 100.
            Assert.Equal("{\"page_index\":2,\"page_size\":100}", (string)fp.Requests[0]["body"]);
        }

        [Fact]
        public void WarehouseInfo_ListsFourWarehousesPerPartner()
        {
            // One partner 12 becomes four warehouse codes, 12_1 to 12_4, each name carrying its
            // own suffix.
            using var fp = Jst("", Page("{\"wms_co_id\":12,\"name\":\"WH\"}"));
            var codes = Data(Run("download", "WarehouseInfo"), "BillData").Select(x => (string)x["GyCode"] + x["GyName"]);
            Assert.Equal(new[] { "12_1WH主仓", "12_2WH销退仓", "12_3WH进货仓", "12_4WH次品仓" }, codes);
            Assert.Equal("method=wms.partner.query", Method(fp));
        }

        [Fact]
        public void SupplyInfo_ListsSuppliers()
        {
            using var fp = Jst("", Page("{\"supplier_id\":\"7\",\"name\":\"Sup\"},{\"supplier_id\":\"8\",\"name\":\"Sup2\"}"));
            Assert.Equal("7Sup|8Sup2", string.Join("|", Data(Run("download", "SupplyInfo"), "SupplierList").Select(x => (string)x["GyCode"] + x["GyName"])));
            Assert.Equal("method=supplier.query", Method(fp));
        }

        [Fact]
        public void WarehouseStockAll_ListsStockPerArea_FromTheDefaultWarehouse()
        {
            // The default warehouse option gives partner 12. Each SKU's quantity kinds are spread
            // over the areas: qty goes to 12_1, return_qty to 12_2 and defective_qty to 12_4.
            using var fp = Jst("INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES(1,'默认仓库编号','12');",
                Page("{\"sku_id\":\"SKU1\",\"qty\":5,\"return_qty\":1},{\"sku_id\":\"SKU2\",\"defective_qty\":3}", "inventorys"));
            var r = Run("download", "WarehouseStockAll", "BeginModifiedTime=2026-01-01");
            // Missing quantities make no row, so SKU1 has no 12_4 entry and SKU2 has only 12_4.
            Assert.Equal("12_1SKU15|12_2SKU11|12_4SKU23", string.Join("|", Data(r, "Data").Select(x => (string)x["WarehouseCode"] + x["Sku"] + x["Qty"])));
            Assert.Equal("method=inventory.query", Method(fp));
            // The date from BeginModifiedTime gains a midnight time part.
            Assert.Equal("2026-01-01 00:00:00", (string)Body(fp)["modified_begin"]);
        }

        /// <summary>Runs a download twice on the same page: the first creates, the second must create nothing new.</summary>
        static JArray[] Twice(string module, string page, string seed = "", string key = "BillData")
        {
            // The same page is scripted twice. The second run works on the database the first run
            // left behind.
            using var fp = Jst(seed, page, page);
            var first = Data(Run("download", module), key);
            var second = Data(Run("download", module), key);
            return new[] { first, second };
        }

        /// <summary>
        /// Formats each listed row as the platform id, the bill type and the local bill id.
        /// </summary>
        static string Rows(JArray t) => string.Join("|", t.Select(x => x["yBillId"] + "," + x["billType"] + "," + x["billId"]));

        [Fact]
        public void WarehouseStockAdjust_MakesAdjustmentsOnce()
        {
            // io 101's two SKU1 lines, 3 and 2, merge into one goods row of 5; io 102 gives -2.
            // The coding rule with prefix SA, length 4 and start value 0 numbers them SA0001 and
            // SA0002. wh_id 1 of partner 12 means 12_1, which is W1.
            var r = Twice("WarehouseStockAdjust", Page("{\"io_id\":101,\"io_date\":\"2026-02-01\",\"wms_co_id\":12,\"wh_id\":1,\"items\":[{\"sku_id\":\"SKU1\",\"qty\":3},{\"sku_id\":\"SKU1\",\"qty\":2}]},{\"io_id\":102,\"wms_co_id\":12,\"wh_id\":1,\"items\":[{\"sku_id\":\"SKU1\",\"qty\":-2}]}"), "", "Data");
            Assert.Equal("101,ErpStockAdjust,SA0001|102,ErpStockAdjust,SA0002", Rows(r[0]));
            Assert.Empty(r[1]);
            // CodingCode and WorkflowId come from the seeded workflow 5.
            Assert.Equal("SA0001,W1,101,StartNode1,5,5|SA0002,W1,102,StartNode1,5,-2", string.Join("|", TestKit.Query(
                "SELECT A.StockAdjustID,WarehouseId,ManualNo,CodingCode,WorkflowId,G.Quantity FROM ErpStockAdjust A JOIN ErpStockAdjustGoods G ON G.StockAdjustID = A.StockAdjustID").Rows.Cast<System.Data.DataRow>().Select(x => string.Join(",", x.ItemArray))));
            Assert.Equal("ErpStockAdjust,库存调整单,SA0002,1", string.Join(",", TestKit.Query("SELECT BillType,BillSummary,BillId,IsSuccee FROM GYAPIBillDownloadLog WHERE ModuleCode = '102'").Rows[0].ItemArray));
        }

        [Fact]
        public void WarehouseStockAdjust_ListsAnAdjustmentAlreadyMade()
        {
            // An adjustment SA9 already carries ManualNo 101, with a failed download log row.
            using var fp = Jst("INSERT INTO ErpStockAdjust(StockAdjustID,ManualNo) VALUES('SA9','101');INSERT INTO GYAPIBillDownloadLog(ModuleId,ModuleCode,IsSuccee) VALUES('WarehouseStockAdjust','101',0);",
                Page("{\"io_id\":101,\"wms_co_id\":12,\"wh_id\":1,\"items\":[{\"sku_id\":\"SKU1\",\"qty\":3}]}"));
            // The host lists SA9 instead of making a second adjustment.
            Assert.Equal("101,ErpStockAdjust,SA9", Rows(Data(Run("download", "WarehouseStockAdjust"), "Data")));
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM ErpStockAdjust"));
        }

        [Fact]
        public void PurchaseArrive_MakesReceiptsOnce()
        {
            // io 201 maps supplier 7 to SP1 and keeps po_id P1. io 202 has no supplier, so it
            // falls back to the default supplier option D1, which is SP0, with price 0 and no
            // purchase id. wh_id 2 means W2.
            var r = Twice("PurchaseArrive", Page("{\"io_id\":\"201\",\"po_id\":\"P1\",\"supplier_id\":\"7\",\"wms_co_id\":12,\"wh_id\":\"1\",\"io_date\":\"2026-02-02\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":4,\"cost_price\":8}]},{\"io_id\":\"202\",\"wms_co_id\":12,\"wh_id\":\"2\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":1}]}"),
                "INSERT INTO GYAPISupply(GYCode,GYName,SupplyId,BranchId) VALUES('7','sup','SP1',1);INSERT INTO ErpSupply(SupplyId,SupplyCode) VALUES('SP0','D1');INSERT INTO GYAPIOption(BranchId,Name,Data) VALUES(1,'默认供应商编号','D1');");
            Assert.Equal("201,ErpReceipt1,RC0001|202,ErpReceipt1,RC0002", Rows(r[0]));
            // Unlike adjustments, receipts are listed again on the second run, with the same bill
            // ids and no new rows.
            Assert.Equal(Rows(r[0]), Rows(r[1]));
            Assert.Equal("RC0001,W1,SP1,1,4,8,P1|RC0002,W2,SP0,1,1,0,", string.Join("|", TestKit.Query(
                "SELECT A.ReceiptId,WarehouseId,SupplyId,Type,G.Quantity,G.Price,G.PurchaseID FROM ErpReceipt A JOIN ErpReceiptGoods G ON G.ReceiptId = A.ReceiptId").Rows.Cast<System.Data.DataRow>().Select(x => string.Join(",", x.ItemArray))));
        }

        /// <summary>
        /// QTY is a placeholder that each test replaces with a quantity.
        /// </summary>
        const string Allocate = "{\"io_id\":\"301\",\"wms_co_id\":\"12\",\"wh_id\":\"1\",\"link_wh_id\":\"2\",\"status\":\"Confirmed\",\"type\":\"调拨出\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":QTY}]}";

        [Fact]
        public void TradeAllocate_MakesOutboundsOnce_OnlyConfirmedTransfersOut()
        {
            // 301 is a confirmed transfer out from W1 to W2. 302 is changed to the other transfer
            // type and does not appear in the result. 303 links to wh 9, which has no 12_9
            // mapping.
            string page = Page(Allocate.Replace("QTY", "2") + "," + Allocate.Replace("301", "302").Replace("QTY", "1").Replace("调拨出", "调拨入")
                + "," + Allocate.Replace("301", "303").Replace("QTY", "1").Replace("\"link_wh_id\":\"2\"", "\"link_wh_id\":\"9\""));
            var r = Twice("TradeAllocate", page);
            // 303 becomes an error row carrying the message.
            Assert.Equal("301,ErpOutbound,OB0001|303,ErrorBill,找不到对应的调入仓库单位:", Rows(r[0]));
            // On the second run the error row is listed again, because its log row stays failed,
            // while 301 is not listed.
            Assert.Equal("303,ErrorBill,找不到对应的调入仓库单位:", Rows(r[1]));
            Assert.Equal("OB0001,W1,W2,301,2,1", string.Join(",", TestKit.Query("SELECT A.OutboundId,WarehouseId,InWarehouseId,ManualNo,G.Quantity,G.Discount FROM ErpOutbound A JOIN ErpOutboundGoods G ON G.OutboundId = A.OutboundId").Rows[0].ItemArray));
            Assert.Equal("找不到对应的调入仓库单位:", Scalar("SELECT ExceptionMsg FROM GYAPIBillDownloadLog WHERE ModuleCode = '303' AND IsSuccee = 0"));
        }

        [Fact]
        public void TradeAllocate_RebuildsTheOutboundWhenTheQuantityGrows()
        {
            // The first run downloads a quantity of 2, and the second run the same transfer with
            // 5.
            using var fp = Jst("", Page(Allocate.Replace("QTY", "2")), Page(Allocate.Replace("QTY", "5")));
            Run("download", "TradeAllocate");
            Assert.Equal("301,ErpOutbound,OB0002", Rows(Data(Run("download", "TradeAllocate"), "BillData")));
            // Single shows the first outbound was replaced by OB0002 rather than kept beside it.
            Assert.Equal("OB0002,5", string.Join(",", TestKit.Query("SELECT A.OutboundId,G.Quantity FROM ErpOutbound A JOIN ErpOutboundGoods G ON G.OutboundId = A.OutboundId").Rows.Cast<System.Data.DataRow>().Single().ItemArray));
        }

        [Fact]
        public void TradeOtherInout_MakesAdjustmentsOrReturnReceiptsOnce()
        {
            // 401 is an other-out movement, so it becomes an adjustment with the sign flipped. 402
            // is a return movement whose so_id RT1 links it to that ErpReturn, and it becomes a
            // type 4 receipt for customer C1 at price 9.
            var r = Twice("TradeOtherInout", Page("{\"io_id\":401,\"io_date\":\"2026-02-04\",\"wms_co_id\":12,\"wh_id\":1,\"type\":\"其它出仓\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":2}]},{\"io_id\":402,\"wms_co_id\":12,\"wh_id\":1,\"type\":\"其它退货\",\"so_id\":\"RT1\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":1,\"sale_price\":9}]}"),
                @"INSERT INTO ErpFnSettlementAccount(AccountId,AccountType) VALUES('A1','自营');INSERT INTO ErpCustomer(CustomerId,AccountId) VALUES('C1','A1');
INSERT INTO ErpReturn(ReturnID,ReturnDate,BranchId,CustomerId) VALUES('RT1','2026-01-05',1,'C1');");
            Assert.Equal("401,ErpStockAdjust,SA0001|402,ErpReceipt4,RC0001", Rows(r[0]));
            // Only the receipt is listed again on the second run.
            Assert.Equal("402,ErpReceipt4,RC0001", Rows(r[1]));
            Assert.Equal("库存调整单", Scalar("SELECT BillSummary FROM GYAPIBillDownloadLog WHERE ModuleCode = '401'"));
            Assert.Equal(-2m, Convert.ToDecimal(Scalar("SELECT Quantity FROM ErpStockAdjustGoods")));
            Assert.Equal("4,C1,RT1,9", string.Join(",", TestKit.Query("SELECT Type,CustomerId,A.ReturnId,G.Price FROM ErpReceipt A JOIN ErpReceiptGoods G ON G.ReceiptId = A.ReceiptId").Rows[0].ItemArray));
        }

        [Fact]
        public void TradeReturn_MakesConfirmedReturnsOnce_OrLinksTheErpReturn()
        {
            // 501 is confirmed and becomes a return at 12_2 with amount 19, which is 2 pieces
            // times 9.5. 502's outer_as_id R9 matches an existing ECReturn, so it is only linked.
            // 503 is not confirmed and is left out.
            var r = Twice("TradeReturn", Page("{\"as_id\":\"501\",\"as_date\":\"2026-02-05\",\"type\":\"普通退货\",\"status\":\"Confirmed\",\"shop_id\":10,\"wms_co_id\":\"12\",\"wh_id\":\"2\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":2,\"r_qty\":0,\"price\":9.5}]},"
                + "{\"as_id\":\"502\",\"outer_as_id\":\"R9\",\"type\":\"普通退货\",\"status\":\"Confirmed\",\"items\":[]},{\"as_id\":\"503\",\"type\":\"普通退货\",\"status\":\"WaitConfirm\",\"items\":[]}"),
                "INSERT INTO ECReturn(ReturnId,TradeId) VALUES('R9','T1');");
            Assert.Equal("501,GYAPIElectricityReturn,501|502,ECReturn,R9", Rows(r[0]));
            Assert.Empty(r[1]);
            Assert.Equal("501,10,12_2,聚水潭,SKU1,2,0,19", string.Join(",", TestKit.Query("SELECT A.code,shop_code,warehousein_code,PlatformType,sku_code,qty,real_in,amount FROM GYAPIElectricityReturn A JOIN GYAPIElectricityReturnItem I ON I.code = A.code").Rows[0].ItemArray));
            Assert.Equal("ECReturn,网售退货单,R9", string.Join(",", TestKit.Query("SELECT BillType,BillSummary,BillId FROM GYAPIBillDownloadLog WHERE ModuleCode = '502'").Rows[0].ItemArray));
        }

        [Fact]
        public void GoodsInfo_MakesGoodsWithColoursSizesAndBarcodes()
        {
            // The second SKU separates colour and size with a full-width semicolon and is still
            // split. Red reuses base colour 001, Blue gets the next code 002, and M maps to size
            // 3.
            var r = Twice("GoodsInfo", Page("{\"i_id\":\"G7\",\"name\":\"Tee\",\"c_price\":12,\"skus\":[{\"sku_id\":\"G7-R-M\",\"properties_value\":\"Red;M\"},{\"sku_id\":\"G7-B-M\",\"properties_value\":\"Blue；M\"}]}"),
                "INSERT INTO ErpBaseGoodsRoleCategory(RoleCategory) VALUES('默认');INSERT INTO ErpBaseGoodsSpec(SpecId,SpecName) VALUES(1,'0');INSERT INTO ErpBaseGoodsSize(SizeId,ClassName,Size) VALUES(3,'默认','M');INSERT INTO ErpBaseGoodsColor(ColorId,ColorCode,ColorDesc) VALUES(1,'001','Red');");
            Assert.Equal("Tee,12,默认", string.Join(",", TestKit.Query("SELECT GoodsName,UnitPrice,CategoryName FROM ErpGoods WHERE GoodsNo = 'G7'").Rows[0].ItemArray));
            // The new goods gets id 2 because the seed already holds goods 1.
            Assert.Equal("G7-B-M,002,3|G7-R-M,001,3", string.Join("|", TestKit.Query("SELECT BarCode,C.ColorCode,B.SizeId FROM ErpBarCode B JOIN ErpGoodsColor C ON C.GoodsId = B.GoodsId AND C.ColorId = B.ColorId WHERE B.GoodsId = 2 ORDER BY BarCode").Rows.Cast<System.Data.DataRow>().Select(x => string.Join(",", x.ItemArray))));
            Assert.Equal(2L, Scalar("SELECT COUNT(*) FROM View_GYAPIBarCode WHERE GYItem_code = 'G7'"));
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM ErpGoodsSpec WHERE GoodsId = 2"));
            // Running twice still leaves one goods row.
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM ErpGoods WHERE GoodsNo = 'G7'"));
        }

        /// <summary>
        /// 601 ships trade T1. 602's so_id X9 matches no trade. 603 is for shop 99, which has no
        /// mapping, and has no items.
        /// </summary>
        const string Outs = "{\"o_id\":601,\"io_id\":7001,\"so_id\":\"T1\",\"shop_id\":\"10\",\"wms_co_id\":12,\"io_date\":\"2026-02-06\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":1,\"sale_price\":9}]},"
            + "{\"o_id\":602,\"io_id\":7002,\"so_id\":\"X9\",\"shop_id\":\"10\",\"wms_co_id\":12,\"io_date\":\"2026-02-06\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":2,\"sale_price\":9}]},{\"o_id\":603,\"so_id\":\"X8\",\"shop_id\":\"99\",\"items\":[]}";
        const string DeliverySeed = "INSERT INTO ErpOptions(BranchId,Name,Data) VALUES(1,'_NetTradeDeliveryBillType','NT');INSERT INTO ErpBasePriceBillType(BillCode,BillName) VALUES('NT','网售');";

        [Fact]
        public void TradeDeliverys_MakesSaleBillsForTradesAndDeliveriesElse()
        {
            // 604 ships the existing sale bill S1: its lines are recorded once, under the order's o_id
            var r = Twice("TradeDeliverys", Page(Outs + ",{\"o_id\":604,\"so_id\":\"S1\",\"shop_id\":\"10\",\"wms_co_id\":12,\"l_id\":\"L9\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":1}]}"),
                DeliverySeed + "INSERT INTO ErpNetSaleSendBill(SaleSendBillId,TradeId,CustomerId,BranchId) VALUES('S1','T1','C1',1);INSERT INTO ErpNetSaleSendBillDetail(SaleSendBillId,GoodsId,ColorId,SizeId,SpecId,Quantity) VALUES('S1',1,1,1,1,1);", "downDataTable");
            // 601 becomes a net sale bill and 602 a delivery to shop 10's customer. 604 is filed
            // under the existing S1. The second run lists the sale bills again but not the
            // delivery.
            Assert.Equal("601,ErpNetSaleSendBill,NS0001|602,ErpDelivery,DL0001|604,ErpNetSaleSendBill,S1", Rows(r[0]));
            Assert.Equal("601,ErpNetSaleSendBill,NS0001|604,ErpNetSaleSendBill,S1", Rows(r[1]));
            // 604's shipped line is recorded once, under the order's o_id and express number,
            // despite two runs.
            Assert.Equal("604,1,L9", string.Join(",", TestKit.Query("SELECT SendGoodsBillId,Quantity,ExpressNo FROM ErpNetSaleSendBillDfDetail").Rows.Cast<System.Data.DataRow>().Single().ItemArray));
            Assert.Equal("T1,601,1", string.Join(",", TestKit.Query("SELECT TradeId,ManualNo,D.Quantity FROM ErpNetSaleSendBill A JOIN ErpNetSaleSendBillDetail D ON D.SaleSendBillId = A.SaleSendBillId WHERE A.SaleSendBillId = 'NS0001'").Rows[0].ItemArray));
            Assert.Equal("W1,C1,602,2,9", string.Join(",", TestKit.Query("SELECT WarehouseId,CustomerId,ManualNo,G.Quantity,G.Price FROM ErpDelivery A JOIN ErpDeliveryGoods G ON G.DeliveryID = A.DeliveryID").Rows[0].ItemArray));
        }

        [Fact]
        public void TradeDeliverys_ShipsAVariantMissingFromTheSortingBillOnce()
        {
            // The sorting bill holds colour 1 only. SKU2 maps to colour 2 of the same goods.
            using var fp = Jst(DeliverySeed + Sorting + "INSERT INTO View_GYAPIBarCode(GoodsId,SizeId,SpecId,ColorId,BranchId,GYSku_code,GYItem_code,BarCode,PlatformType) VALUES(1,1,1,2,1,'SKU2','G1','B2','聚水潭');",
                Page("{\"o_id\":605,\"so_id\":\"SO1\",\"shop_id\":\"10\",\"wms_co_id\":12,\"items\":[{\"sku_id\":\"SKU2\",\"qty\":2}]}"));
            Run("download", "TradeDeliverys");
            // The delivery carries the missing colour 2 with 2 pieces, on a single goods row.
            Assert.Equal("2,2,2", string.Join(",", TestKit.Query("SELECT G.Quantity,D.ColorId,D.Quantity AS Pieces FROM ErpDeliveryGoods G JOIN ErpDeliveryGoodsDetail D ON D.DeliveryGoodsID = G.DeliveryGoodsID").Rows.Cast<System.Data.DataRow>().Single().ItemArray));
        }

        [Fact]
        public void DownloadRefusal_FailsThePage()
        {
            using var fp = Jst("", "{\"code\":120,\"msg\":\"token失效\"}");
            var r = Run("download", "TradeDeliverys");
            // The platform's code and msg become errorCode and errorDesc.
            Assert.Equal("False|120|token失效", r["IsSuccess"] + "|" + r["errorCode"] + "|" + r["errorDesc"]);
        }

        // ---- qimen ----

        [Fact]
        public void TradeDeliverys_Qimen_MakesTheSameBills()
        {
            // Reshapes the orders the way this query answers: shop_id as a number and some
            // quantities as strings. The same bills must still result.
            string items = Outs.Replace("\"shop_id\":\"10\"", "\"shop_id\":10").Replace("\"shop_id\":\"99\"", "\"shop_id\":99").Replace("\"qty\":1,", "\"qty\":\"1\",");
            // The response is wrapped in an object, with code 1 as success.
            using var fp = Jst(DeliverySeed, "{\"response\":{\"code\":\"1\",\"message\":\"ok\",\"has_next\":false,\"data_count\":3,\"datas\":[" + items + "]}}");
            var r = Run("qimen", "TradeDeliverys", "BeginModifiedTime=2026-02-01", "PageIndex=1", "PageSize=30");
            Assert.Equal("601,ErpNetSaleSendBill,NS0001|602,ErpDelivery,DL0001", Rows(Data(r, "downDataTable")));
            Assert.Equal("/qm", (string)fp.Requests[0]["path"]);
            Assert.StartsWith("method=jushuitan.saleout.list.query&app_key=ak&", (string)fp.Requests[0]["query"]);
            // The body is form-encoded. The start date gains a time part, status Confirmed is
            // added, and customerId comes from the branch option.
            Assert.Equal("page_index=1&page_size=30&start_time=2026-02-01+00%3A00%3A00&status=Confirmed&customerId=cust", (string)fp.Requests[0]["body"]);
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM GYAPILog WHERE ApiName = 'jushuitan.saleout.list.query' AND IsSuccee = 1"));
        }

        [Fact]
        public void TradeReturn_Qimen_MakesReturnsWithoutStatusFilter()
        {
            // The return is still waiting for confirmation, and its numbers arrive as strings.
            // This path creates it anyway.
            using var fp = Jst("", "{\"response\":{\"code\":\"1\",\"has_next\":false,\"data_count\":1,\"datas\":[{\"o_id\":9,\"as_id\":501,\"wh_id\":2,\"wms_co_id\":12,\"status\":\"WaitConfirm\",\"shop_id\":\"10\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":\"1\",\"price\":\"9.5\",\"asi_id\":77}]}]}}");
            var r = Run("qimen", "TradeReturn");
            Assert.Equal("501,GYAPIElectricityReturn,501", Rows(Data(r, "BillData")));
            Assert.StartsWith("method=jushuitan.refund.list.query&", (string)fp.Requests[0]["query"]);
            // String quantities and prices are read as numbers, and wh_id 2 of 12 means 12_2.
            Assert.Equal("12_2,1,9.5", string.Join(",", TestKit.Query("SELECT warehousein_code,qty,price FROM GYAPIElectricityReturn A JOIN GYAPIElectricityReturnItem I ON I.code = A.code").Rows[0].ItemArray));
        }

        [Theory]
        [InlineData("TradeReturn")]
        [InlineData("TradeDeliverys")]
        public void Qimen_RefusedQuery_FailsThePage(string module)
        {
            using var fp = Jst(DeliverySeed, "{\"response\":{\"code\":\"50\",\"message\":\"Invalid session\"}}");
            var r = Run("qimen", module);
            // The wrapped code and message become errorCode and errorDesc.
            Assert.Equal("False|50|Invalid session", r["IsSuccess"] + "|" + r["errorCode"] + "|" + r["errorDesc"]);
        }

        [Fact]
        public void Qimen_WithoutUrl_IsANoOp()
        {
            using var fp = Jst("", "{}");
            // Removing the options removes the qimen Url. The run then succeeds and sends nothing.
            TestKit.Exec("DELETE FROM GYAPIOption");
            Assert.True((bool)Run("qimen", "TradeReturn")["IsSuccess"]);
            Assert.Empty(fp.Requests);
        }

        // ---- create ----

        [Theory]
        [InlineData("WarehouseStockAdjust", "{\"io_id\":101,\"wms_co_id\":12,\"wh_id\":1,\"items\":[{\"sku_id\":\"SKU1\",\"qty\":3}]}", "101,ErpStockAdjust,SA0001")]
        [InlineData("PurchaseArrive", "{\"io_id\":\"201\",\"supplier_id\":\"7\",\"wms_co_id\":12,\"wh_id\":\"1\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":4}]}", "201,ErpReceipt1,RC0001")]
        [InlineData("TradeAllocate", "{\"io_id\":\"301\",\"wms_co_id\":\"12\",\"wh_id\":\"1\",\"link_wh_id\":\"2\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":2}]}", "301,ErpOutbound,OB0001")]
        [InlineData("TradeOtherInout", "{\"io_id\":401,\"wms_co_id\":12,\"wh_id\":1,\"type\":\"其它进仓\",\"items\":[{\"sku_id\":\"SKU1\",\"qty\":2}]}", "401,ErpStockAdjust,SA0001")]
        [InlineData("TradeReturn", "{\"as_id\":\"501\",\"wms_co_id\":\"12\",\"wh_id\":\"2\",\"items\":[]}", "501,GYAPIElectricityReturn,501")]
        [InlineData("TradeDeliverys", "{\"o_id\":601,\"so_id\":\"T1\",\"shop_id\":\"10\",\"wms_co_id\":12,\"items\":[{\"sku_id\":\"SKU1\",\"qty\":1}]}", "601,ErpNetSaleSendBill,NS0001")]
        [InlineData("GoodsInfo", "{\"i_id\":\"G7\",\"name\":\"Tee\",\"skus\":[]}", "")]
        public void Create_MakesTheBillOfOnePushedRecord(string module, string json, string row)
        {
            // No replies are scripted, because the record comes from the file. The supplier,
            // category and spec rows cover the PurchaseArrive and GoodsInfo cases.
            using var fp = Jst("INSERT INTO GYAPISupply(GYCode,GYName,SupplyId,BranchId) VALUES('7','sup','SP1',1);INSERT INTO ErpBaseGoodsRoleCategory(RoleCategory) VALUES('默认');INSERT INTO ErpBaseGoodsSpec(SpecId,SpecName) VALUES(1,'0');");
            string file = Path.Combine(Path.GetTempPath(), "ecapi-tests", Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(file, json);
            var r = Run("create", module, file);
            Assert.True((bool)r["IsSuccess"], (string)r["errorDesc"]);
            Assert.Equal(row, Rows(Data(r, "BillData")));
            // Every module writes one download log row with a bill id. GoodsInfo does too, even
            // though it lists no row.
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM GYAPIBillDownloadLog WHERE ModuleId = '" + module + "' AND BillId IS NOT NULL"));
        }

        [Fact]
        public void Create_OfAnUnreadableRecord_FailsUnlogged()
        {
            using var fp = Jst("");
            string file = Path.Combine(Path.GetTempPath(), "ecapi-tests", Guid.NewGuid().ToString("N") + ".json");
            // io_id 0 cannot be read as a record. The run fails with a parse message and writes no
            // log row.
            File.WriteAllText(file, "{\"io_id\":0}");
            Assert.Equal("数据解析失败", (string)Run("create", "WarehouseStockAdjust", file)["errorDesc"]);
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM GYAPIBillDownloadLog"));
        }
    }
}
