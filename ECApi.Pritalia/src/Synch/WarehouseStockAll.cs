/*
 * Handles warehouse stock in both directions. Download pages through the platform's stock list and
 * returns it as a WarehouseStockAll table with a hasNext flag. Upload posts a bill's detail lines
 * as a stock sync for one warehouse code. CreadeDownloadBill applies a single pushed SKU quantity
 * to the local GYAPIWarehouseStock table for the configured stock-unit warehouse, updating the row
 * when it exists and inserting it otherwise.
 */
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.Pritalia.Entities.Request.StockData;
using ECApi.Pritalia.Entities.Response.StockData;
using ECApi.Pritalia.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;

namespace ECApi.Pritalia.Synch
{

    /// <summary>
    /// 仓库库存查询
    /// </summary>
    public class WarehouseStockAll : ISynch, ICreadeDownloadBill
    {
        /// <summary>
        /// Each filter is only sent when present; PageIndex and PageSize set the window.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            StockListGetRequest stockListGetRequest = new StockListGetRequest();
            stockListGetRequest.BranchId = synchDownload.BranchId;

            stockListGetRequest.pageNo = synchDownload.PageIndex;
            stockListGetRequest.pageSize = synchDownload.PageSize;
            if (synchDownload.ContainsKey("BeginModifiedTime"))
                stockListGetRequest.startModified = synchDownload.GetWhereItem_Date("BeginModifiedTime");
            if (synchDownload.ContainsKey("EndModifiedTime"))
                stockListGetRequest.endModified = synchDownload.GetWhereItem_Date("EndModifiedTime");

            if (synchDownload.ContainsKey("WarehouseCode"))
                stockListGetRequest.warehouseCode = synchDownload.GetWhereItem_String("WarehouseCode");
            // The generic BillId key is sent as a SKU, so a single SKU can be queried through it.
            if (synchDownload.ContainsKey("BillId"))
                stockListGetRequest.sku = synchDownload.GetWhereItem_String("BillId");

            SynchResult synchResult = RequestUtility.PostGetJson(stockListGetRequest);
            if (synchResult.IsSuccess)
            {
                StockListGetResponse stockListGetResponse = synchResult.GetData<StockListGetResponse>();

                bool hasNext = true;
                // hasNext is false once pageNo times pageSize passes totalResult; page 2 of size
                // 100 against 150 results gives 200 > 150.
                if (stockListGetResponse.page.pageNo * stockListGetResponse.page.pageSize > stockListGetResponse.page.totalResult)
                    hasNext = false;

                DataTable dataTable = new DataTable();
                dataTable.Columns.Add("WarehouseCode", typeof(string));
                dataTable.Columns.Add("Sku", typeof(string));
                dataTable.Columns.Add("SkuName", typeof(string));
                dataTable.Columns.Add("Qty", typeof(decimal));
                dataTable.Columns.Add("SalableQty", typeof(decimal));
                dataTable.Columns.Add("RoadQty", typeof(decimal));
                dataTable.Columns.Add("PickQty", typeof(decimal));
                dataTable.Columns.Add("xs_OrderOccupy_qty", typeof(decimal));

                foreach (StockListItem stk in stockListGetResponse.stockListGet)
                {
                    // The remote ckCode and sku fill the code columns, sl the total quantity and
                    // kysl the sellable one. SkuName and the road, pick and occupied quantities
                    // are not supplied and are set to empty or zero.
                    dataTable.Rows.Add(new object[]
                    {
                        stk.ckCode,
                        stk.sku,
                        "",
                        stk.sl,
                        stk.kysl,
                        0,
                        0,
                        0
                    });
                }
                synchResult.AddDatas(new
                {
                    hasNext = hasNext,
                    WarehouseStockAll = dataTable
                });
            }
            else
                return synchResult;

            return synchResult;
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult synchResult = new SynchResult();
            DataTable MainData = synchRequest.GetData<DataTable>("MainData");

            // Both the warehouse and customer codes are required, although only the warehouse code
            // is sent.
            string checkInfo = BillVerifyHelper.CheckMainInfo(MainData, "gyWareCode", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(checkInfo))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = checkInfo;
                return synchResult;
            }

            DataTable dtGoodsDetail = synchRequest.GetData<DataTable>("GoodsDetailData");
            // An empty detail table counts as success, and nothing is posted.
            if (dtGoodsDetail == null || dtGoodsDetail.Rows.Count == 0)
            {
                synchResult.IsSuccess = true;
                synchResult.errorDesc = "404系统跳过:无库存流水";
                return synchResult;
            }

            ECApiUtils.CheckGoodsInfo(dtGoodsDetail);
            DataRow dr = MainData.Rows[0];

            #region KC单
            SyncKcRequest syncKcRequest = new SyncKcRequest();
            // The warehouse code, not the customer code, is the target here.
            syncKcRequest.ckdm = DataConverter.ToString(dr["gyWareCode"]);

            // Column map for Comrade_ToListObject: SkuCode fills skuCode and Quantity fills sl on
            // each item.
            Dictionary<string, string> listDictN2O = new Dictionary<string, string>();
            listDictN2O.Add("SkuCode", "skuCode");
            listDictN2O.Add("Quantity", "sl");

            syncKcRequest.kc_data = dtGoodsDetail.Comrade_ToListObject<SyncKcItem>(listDictN2O);
            syncKcRequest.BranchId = synchRequest.BranchId;
            syncKcRequest.billId = synchRequest.BillId;

            return RequestUtility.PostGetJson(syncKcRequest);
            #endregion
        }

        /// <summary>
        /// 按SKU更新库存单位的仓库库存
        /// </summary>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            SynchResult synchResult = new SynchResult();
            StringBuilder strSql = new StringBuilder();
            try
            {
                // objJson must be a JSON object holding sku and actual_number; invalid JSON throws
                // and ends in the catch with error code -1.
                JObject reqJson = JsonConvert.DeserializeObject<JObject>(billData.objJson);
                if (!reqJson.ContainsKey("sku"))
                {
                    synchResult.IsSuccess = false;
                    synchResult.errorCode = "-101";
                    synchResult.errorDesc = "需要以下参数 sku";
                    return synchResult;
                }

                if (!reqJson.ContainsKey("actual_number"))
                {
                    synchResult.IsSuccess = false;
                    synchResult.errorCode = "-102";
                    synchResult.errorDesc = "需要以下参数 actual_number";
                    return synchResult;
                }
                string sku = DataConverter.ToString(reqJson["sku"]);
                // actual_number is the new total, not a change, because it replaces qty and
                // salable_qty below.
                int qty = DataConverter.ToInt(reqJson["actual_number"]);

                // The target warehouse comes from a configuration option read with branch id 0, so
                // it does not depend on the request or its branch.
                string gywarehouse_code = ECApiUtils.GetGyOptionByBranchId("E3库存单位", 0);
                SQLHelper helper = new SQLHelper();
                // strSql is reused, so it is cleared before each statement is built.
                strSql.Length = 0;
                strSql.AppendLine("SELECT WarehouseId FROM dbo.GYAPIWarehouseStock WITH(NOLOCK) WHERE gywarehouse_code = @gywarehouse_code");
                // A null option is matched as an empty code; if no stock row has that code, there
                // is no WarehouseId and the call fails with -103.
                var warehouseId = helper.ExecuteScalar_String(strSql.ToString(), new { gywarehouse_code = gywarehouse_code ?? "" });

                if (string.IsNullOrEmpty(warehouseId))
                {
                    synchResult.IsSuccess = false;
                    synchResult.errorCode = "-103";
                    synchResult.errorDesc = "找不到对应库存单单位：" + gywarehouse_code;
                    return synchResult;
                }

                strSql.Length = 0;

                // The whole text runs as one batch. The UPDATE sets both quantities on an existing
                // row for this SKU and warehouse, and the NOT EXISTS check later keeps the INSERT
                // from adding a second row for it.
                strSql.AppendLine("UPDATE GYAPIWarehouseStock SET qty = @Qty,salable_qty = @Qty,UpdateTime = GETDATE()");
                strSql.AppendLine("WHERE GYSku_code = @gysku_code AND gywarehouse_code = @gywarehouse_code");

                // SELECT TOP 0 INTO copies only the three column types into a temp table, which
                // then holds the single SKU so it can be joined like a table.
                strSql.AppendLine("SELECT TOP 0 gywarehouse_code ,WarehouseId,gysku_code INTO #GYAPIWarehouseStock FROM GYAPIWarehouseStock");
                strSql.AppendLine("INSERT INTO #GYAPIWarehouseStock VALUES(@gywarehouse_code,@WarehouseId,@gysku_code)");

                strSql.AppendLine("INSERT INTO dbo.GYAPIWarehouseStock(gywarehouse_code ,gyitem_code ,gysku_code ,gybarcode");
                strSql.AppendLine(",gyitem_name ,gyitem_sku_name ,gywarehouse_name ,del ,qty ,salable_qty ,road_qty");
                strSql.AppendLine(",pick_qty ,WarehouseId ,GoodsId ,ColorId ,SizeId ,SpecId ,UpdateTime ,orderOccupy_qty ,xs_OrderOccupy_qty)");
                strSql.AppendLine("SELECT A.gywarehouse_code,B.GYItem_code,B.gysku_code,B.GYBarcode");
                strSql.AppendLine(",B.GYItem_name,'','',0,@Qty,@Qty,0,0,@WarehouseId,C.GoodsId,C.ColorId,C.SizeId,C.SpecId");
                strSql.AppendLine(",GETDATE(),0,0");
                strSql.AppendLine("FROM #GYAPIWarehouseStock A");
                // A new row is only created when the SKU is found in GYAPIBarCode and its barcode
                // in ErpBarCode; otherwise nothing is inserted and the call still reports success.
                // For example, a new SKU with qty 7 gets qty and salable_qty 7, zero road, pick
                // and occupied quantities, and its goods, colour, size and spec ids from
                // ErpBarCode.
                strSql.AppendLine("JOIN GYAPIBarCode B ON A.GYSku_code = B.GYSku_code");
                strSql.AppendLine("JOIN ErpBarCode C ON B.BarCode = C.BarCode");
                strSql.AppendLine("WHERE NOT EXISTS(SELECT 1 FROM GYAPIWarehouseStock T WHERE A.gysku_code = T.gysku_code AND A.gywarehouse_code = T.gywarehouse_code)");
                // All values are passed as parameters, and the same @Qty serves both the update
                // and the insert.
                helper.ExecuteNonQuery(strSql.ToString(), new { gywarehouse_code = gywarehouse_code, WarehouseId = warehouseId, gysku_code = sku, Qty = qty });

                synchResult.IsSuccess = true;
                return synchResult;

            }
            catch (Exception ex)
            {
                // Any exception, including SQL errors, becomes error code -1 with its message.
                synchResult.IsSuccess = false;
                synchResult.errorCode = "-1";
                synchResult.errorDesc = ex.Message;
                return synchResult;
            }
        }
    }
}
