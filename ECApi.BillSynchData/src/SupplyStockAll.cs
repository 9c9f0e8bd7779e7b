/*
 * Reads the whole stock of one supplier. Here BillId is a supplier id, and the header is that
 * supplier's mapping row. The detail sums stock quantities per goods, color, size and spec across
 * all of the supplier's stock records and matches them to barcode and mapped item codes. Unlike
 * the bill loaders, detail lines are kept only when a barcode row matches. Both tables are
 * returned as MainData and GoodsDetailData.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ECApi.Base;
using System.Data;
using ComradeSoft.SqlClient;

namespace ECApi.BillSynchData
{
    //供应商库存信息
    public class SupplyStockAll : IBillSynchData
    {
        public SynchData GetSynchData(string BillId,Dictionary<string, string> dicWhere)
        {
            //条件参数
            string SynchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            #region 基础数据
            SQLHelper helper = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.BranchId,A.GYCode gySupplyCode,A.SupplyId");
            // The header comes straight from the mapping table. With no mapping for the supplier
            // (or for the given platform), MainData is empty, but the detail query still runs on
            // its own.
            strSql.AppendLine("FROM GYAPISupply A WITH(NOLOCK) WHERE A.SupplyId = @SupplyId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND A.PlatformType = @PlatformType");

            //sql参数
            SqlParameterList sqlParams = new SqlParameterList();
            sqlParams.Add("SupplyId", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);

            //主表
            DataTable dtMain = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            #region 详细数据
            strSql.Length = 0;
            // Quantities from all of the supplier's stock records are added together: two records
            // holding 4 and 6 of the same SKU give one row of 10.
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM ErpSupplyStock A");
            strSql.AppendLine("INNER JOIN ErpSupplyStockDetail B ON A.StockId = B.StockId");
            strSql.AppendLine("WHERE A.SupplyId = @SupplyId ");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");
            //获取网店款和颜色
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            // This join is inner, so SKUs with no barcode row for the platform are left out of the
            // detail entirely.
            strSql.AppendLine("JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");
            //sql参数
            sqlParams = new SqlParameterList();
            sqlParams.Add("SupplyId", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);
            //明细表
            DataTable dtDetail = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            return new SynchData(BillId, new { MainData = dtMain, GoodsDetailData = dtDetail });
        }
    }
}
