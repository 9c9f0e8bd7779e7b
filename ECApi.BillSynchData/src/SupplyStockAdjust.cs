/*
 * Loads a supplier stock adjustment for synchronization. It returns the header row with the mapped
 * supplier code, and goods lines summed per goods, color, size and spec and matched to barcode and
 * mapped item codes. The header query must run first, because its AdjustType decides whether the
 * detail quantities are negated before they are read. SynchPlatform, when given, narrows the
 * mapping joins to that platform type. Both tables are returned as MainData and GoodsDetailData.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Data;
using ComradeSoft.Common;

namespace ECApi.BillSynchData
{
    //供应商库存调整
    public class SupplyStockAdjust : IBillSynchData
    {
        public SynchData GetSynchData(string BillId,Dictionary<string, string> dicWhere = null)
        {
            //条件参数
            string SynchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            #region 基础数据
            SQLHelper helper = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.StockAdjustID,A.AdjustDate,A.BranchId,GS.GYCode gySupplyCode,A.CreateTime,A.CreateUserName,A.Remark,A.AdjustType,A.SupplyId");
            strSql.AppendLine("FROM dbo.ErpSupplyStockAdjust A");
            // This is an outer join, so the header is returned even when the supplier has no
            // mapping for the platform, with gySupplyCode null.
            strSql.AppendLine("LEFT JOIN GYAPISupply GS ON A.SupplyId = GS.SupplyId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND GS.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE StockAdjustID = @StockAdjustID");

            //sql参数
            SqlParameterList sqlParams = new SqlParameterList();
            sqlParams.Add("StockAdjustID", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);

            //主表
            DataTable dtMain = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            // AdjustType stays 0 when no header row is found, and the detail query then keeps
            // quantities as stored.
            int AdjustType = 0;
            if (dtMain != null && dtMain.Rows.Count != 0)
            {
                // Only the first header row is read. The id filter is expected to give at most one
                // row.
                AdjustType = DataConverter.ToInt(dtMain.Rows[0]["AdjustType"]);
            }
            #endregion
            #region 详细数据
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.Remark) Remark");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpSupplyStockAdjustGoods A");
            strSql.AppendLine("JOIN dbo.ErpSupplyStockAdjustGoodsDetail B ON A.StockAdjustGoodsID = B.StockAdjustGoodsID");
            strSql.AppendLine("WHERE A.StockAdjustID = @StockAdjustID");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");
            // For AdjustType 1, the summed quantities are negated in the temp table before the
            // final read, so lines of 2 and 3 for one SKU come out as Quantity -5. Any other value
            // leaves them positive.
            if (AdjustType == 1)
            {
                strSql.AppendLine("UPDATE #BillDetailInfo SET Quantity = Quantity * -1");
            }
            //获取网店款和颜色
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            // The UPDATE and this SELECT share one batch with the SELECT INTO, so the temp table
            // exists when they run; only this SELECT yields rows.
            strSql.AppendLine("FROM #BillDetailInfo TA");
            // The outer join keeps lines with no barcode row for the platform; their quantities
            // stay, with null barcode and codes.
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");
            //sql参数
            sqlParams = new SqlParameterList();
            sqlParams.Add("StockAdjustID", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);
            //明细表
            DataTable dtDetail = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            return new SynchData(BillId, new { MainData = dtMain, GoodsDetailData = dtDetail });
        }
    }
}
