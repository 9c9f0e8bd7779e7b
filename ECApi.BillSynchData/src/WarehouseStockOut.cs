/*
 * Builds the synchronisation payload for one other-warehouse-issue bill from ErpOutbound: a header
 * with GYCode mappings for the issuing warehouse and the receiving warehouse, and goods lines
 * summed per goods, colour, size and spec. Both tables are returned under MainData and
 * GoodsDetailData in a SynchData keyed by the bill id.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using System.Collections.Generic;
using System.Text;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 仓库其它出库
    /// </summary>
    public class WarehouseStockOut : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            string Platform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sh = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            // gyWareCode maps the issuing WarehouseId through GW1 and gyWareCodeIn maps
            // InWarehouseId through GW2; either is null when no mapping row matches.
            strSql.AppendLine("SELECT A.OutboundId,A.OutboundDate,A.BranchId,GW1.GYCode gyWareCode,GW2.GYCode gyWareCodeIn,A.Remark,A.CreateUserName,A.CreateTime,A.WarehouseId");
            strSql.AppendLine("FROM dbo.ErpOutbound A ");
            strSql.AppendLine("LEFT JOIN GYAPIWarehouse GW1 ON A.WarehouseId = GW1.WarehouseId");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GW1.PlatformType = @PlatformType");
            // A bill with no InWarehouseId matches nothing in GW2, because a null never satisfies
            // an equality join condition, and it still returns its header row.
            strSql.AppendLine("LEFT JOIN GYAPIWarehouse GW2 ON A.InWarehouseId = GW2.WarehouseId");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GW2.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE A.OutboundId = @OutboundId");

            SqlParameterList parameterList = new SqlParameterList();
            parameterList.Add("OutboundId", BillId);
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            strSql.Length = 0;
            // The GROUP BY at the end of this statement collapses detail rows: different sizes of
            // one goods stay separate, but repeated lines with identical goods, colour, size and
            // spec are summed.
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity,MAX(A.Price) AS Price,MAX(A.Remark) AS Remark ");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpOutboundGoods A ");
            strSql.AppendLine("JOIN dbo.ErpOutboundGoodsDetail B ON A.OutboundGoodsId = B.OutboundGoodsId ");
            strSql.AppendLine("WHERE A.OutboundId = @OutboundId");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            //明细信息
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode,TA.Price,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            parameterList = new SqlParameterList();
            parameterList.Add("OutboundId", BillId);
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            // Both statements go in one call so that the temp table created by the first is
            // visible to the second.
            var dt2 = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            return new SynchData(BillId, new { MainData = dt, GoodsDetailData = dt2 });
        }
    }
}
