/*
 * Loads a warehouse stock-taking bill for synchronization. It returns the header row with the
 * mapped warehouse code, and counted goods lines summed per goods, color, size and spec and
 * matched to barcode and mapped item codes. SynchPlatform, when given, narrows the warehouse and
 * barcode mapping joins to that platform type. Both tables are returned as MainData and
 * GoodsDetailData.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Data;

namespace ECApi.BillSynchData
{
    //仓库库存盘点
    public class WarehouseStockTaking : IBillSynchData
    {
        public SynchData GetSynchData(string BillId,Dictionary<string, string> dicWhere = null)
        {
            //条件参数
            string SynchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            #region 基础数据
            SQLHelper helper = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.StockTakingID,A.TakingDate,A.BranchId,GW.GYCode gyWareCode,A.CreateTime,A.CreateUserName,A.Remark");
            strSql.AppendLine(",A.WarehouseId");
            strSql.AppendLine("FROM dbo.ErpStockTaking A");
            // The platform test is in the outer join's ON clause. A bill whose warehouse has no
            // mapping for the platform still returns its header, with gyWareCode null.
            strSql.AppendLine("LEFT JOIN GYAPIWarehouse GW ON A.WarehouseId = GW.WarehouseId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND GW.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE StockTakingID = @StockTakingID");

            //sql参数
            SqlParameterList sqlParams = new SqlParameterList();
            sqlParams.Add("StockTakingID", BillId);
            // This Add and the clause above follow the same test, so @PlatformType is only
            // supplied when the SQL uses it.
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);

            //主表
            DataTable dtMain = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            #region 详细数据
            strSql.Length = 0;
            // Counted lines are collapsed per goods, color, size and spec: detail rows of 4 and 1
            // become Quantity 5, and MAX keeps one Remark for the group.
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.Remark) Remark");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpStockTakingGoods A");
            strSql.AppendLine("JOIN dbo.ErpStockTakingGoodsDetail B ON A.StockTakingGoodsID = B.StockTakingGoodsID");
            strSql.AppendLine("WHERE A.StockTakingID = @StockTakingID");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");
            //获取网店款和颜色
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            // The outer join keeps counted lines with no barcode row for the platform; their
            // quantities stay, with null barcode and codes.
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            //sql参数
            sqlParams = new SqlParameterList();
            sqlParams.Add("StockTakingID", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);
            //明细表
            DataTable dtDetail = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            return new SynchData(BillId, new { MainData = dtMain, GoodsDetailData = dtDetail });
        }
    }
}
