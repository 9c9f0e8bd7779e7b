/*
 * Builds full stock snapshots for synchronisation: one class for a customer and one for a
 * warehouse, with BillId holding the customer or warehouse id. Each first reads the platform
 * mapping row for that id. It then sums stock per goods, colour, size and spec for online goods
 * and joins barcode codes. The customer version also folds in adjustment quantities before the
 * final sum. Both return the mapping table and the stock table together in SynchData.
 */
using ComradeSoft.SqlClient;
using ComradeSoft.Common;
using ECApi.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 全量同步客户库存
    /// </summary>
    public class CustomerStockAll : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            string platformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sql = new SQLHelper();
            StringBuilder str = new StringBuilder();
            str.Length = 0;
            str.AppendLine("SELECT A.BranchId,A.GYCode gyCustCode,A.CustomerId ");
            str.AppendLine("FROM GYAPICustomer A WITH(NOLOCK) WHERE A.CustomerId = @CustomerId");
            // Here the platform test is in WHERE on the mapping table itself, so a customer with
            // no mapping for the given platform yields an empty MainData.
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND A.PlatformType = @PlatformType");

            SqlParameterList param = new SqlParameterList();
            param.Add("CustomerId", BillId);
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            DataTable dt1 = sql.ExecuteDataTableUnCommitted(str.ToString(), param);

            str.Length = 0;
            str.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity");
            str.AppendLine("INTO #BillDetailInfoTemp");
            str.AppendLine("FROM ErpCustomerStock A");
            str.AppendLine("INNER JOIN ErpCustomerStockDetail B ON A.StockId = B.StockId");
            str.AppendLine("INNER JOIN dbo.ErpGoods G ON A.GoodsId = G.GoodsId ");
            // Only goods flagged IsOnlineGoods = 1 enter the stock rows, and the inner joins also
            // drop stock rows that have no detail or no goods record.
            str.AppendLine("WHERE A.CustomerId = @CustomerId AND G.IsOnlineGoods = 1");
            str.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            // The INSERT has no column list, so its SELECT must keep the temp table's column
            // order: GoodsId, ColorId, SizeId, SpecId, Quantity. Adjustment rows come in only for
            // adjustments whose CodingCode matches the literal, and they pass through no
            // IsOnlineGoods join.
            str.AppendLine("INSERT INTO #BillDetailInfoTemp");
            str.AppendLine("SELECT B.GoodsId,C.ColorId,C.SizeId,C.SpecId,SUM(C.Quantity) AS Quantity");
            str.AppendLine("FROM dbo.ErpCustStockAdjust A");
            str.AppendLine("JOIN dbo.ErpCustStockAdjustGoods B ON B.StockAdjustID = A.StockAdjustID");
            str.AppendLine("JOIN dbo.ErpCustStockAdjustGoodsDetail C ON C.StockAdjustGoodsID = B.StockAdjustGoodsID");
            str.AppendLine("WHERE A.CustomerId = @CustomerId AND A.CodingCode = 'StartNode1'");
            str.AppendLine("GROUP BY B.GoodsId,C.ColorId,C.SizeId,C.SpecId");

            // The second grouping merges the stock row and the adjustment row of one SKU, so stock
            // 10 plus adjustment 3 gives 13 in #BillDetailInfo.
            str.AppendLine("SELECT A.GoodsId,A.ColorId,A.SizeId,A.SpecId,SUM(A.Quantity) AS Quantity");
            str.AppendLine("INTO #BillDetailInfo");
            str.AppendLine("FROM #BillDetailInfoTemp A");
            str.AppendLine("GROUP BY A.GoodsId,A.ColorId,A.SizeId,A.SpecId");

            str.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode");
            str.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            str.AppendLine("FROM #BillDetailInfo TA");
            // This is an inner join, so a SKU with no barcode row, or none for the platform when
            // one is given, is left out of GoodsDetailData.
            str.AppendLine("JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GBC.PlatformType = @PlatformType");
            str.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            param = new SqlParameterList();
            param.Add("CustomerId", BillId);
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            DataTable dtDetail = sql.ExecuteDataTableUnCommitted(str.ToString(), param);

            return new SynchData(BillId, new { MainData = dt1, GoodsDetailData = dtDetail }); ;
        }
    }
    /// <summary>
    /// 全量同步仓库库存
    /// </summary>
    public class WarehouseStockAll : IBillSynchData
    {
        /// <summary>
        /// Works like the customer snapshot but for a warehouse: stock comes from
        /// ErpWarehouseStock, and #BillDetailInfo is filled by one grouped SELECT with no
        /// adjustment step.
        /// </summary>
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            string platformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sql = new SQLHelper();
            StringBuilder str = new StringBuilder();
            str.Length = 0;
            str.AppendLine("SELECT A.BranchId,A.GYCode gyWareCode,A.WarehouseId");
            str.AppendLine("FROM GYAPIWarehouse A WITH(NOLOCK) WHERE A.WarehouseId = @WarehouseId");
            // The platform condition is in WHERE, so a warehouse without a mapping for that
            // platform returns no MainData row, while its stock may still be listed below.
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND A.PlatformType = @PlatformType");

            SqlParameterList param = new SqlParameterList();
            param.Add("WarehouseId", BillId);
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            DataTable dt1 = sql.ExecuteDataTableUnCommitted(str.ToString(), param);

            str.Length = 0;
            str.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity");
            str.AppendLine("INTO #BillDetailInfo");
            str.AppendLine("FROM ErpWarehouseStock A");
            str.AppendLine("INNER JOIN ErpWarehouseStockDetail B ON A.StockId = B.StockId");
            str.AppendLine("INNER JOIN dbo.ErpGoods G ON A.GoodsId = G.GoodsId ");
            // Two detail rows of one SKU with quantities 5 and 7 sum to 12, and goods not flagged
            // online are excluded before grouping.
            str.AppendLine("WHERE A.WarehouseId = @WarehouseId AND G.IsOnlineGoods = 1");
            str.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            str.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode");
            str.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            str.AppendLine("FROM #BillDetailInfo TA");
            // Because of this inner join, a SKU without a barcode mapping is dropped from
            // GoodsDetailData.
            str.AppendLine("JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GBC.PlatformType = @PlatformType");
            str.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON TA.ColorId = GC.ColorId");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON TA.SizeId = GS.SizeId");

            param = new SqlParameterList();
            param.Add("WarehouseId", BillId);
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            // The temp-table creation and the final SELECT run as one command text, because the
            // final SELECT reads the table that the first statement creates.
            DataTable dtDetail = sql.ExecuteDataTableUnCommitted(str.ToString(), param);

            return new SynchData(BillId, new { MainData = dt1, GoodsDetailData = dtDetail }); ;
        }
    }
}
