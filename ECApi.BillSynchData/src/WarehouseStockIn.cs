/*
 * Builds the synchronisation payload for one other-warehouse-receipt bill in ErpReceipt: a header
 * with GYCode mappings for both the receiving warehouse and the source warehouse, and goods lines
 * summed per goods, colour, size and spec. A non-blank platform value restricts each mapping join,
 * and both tables return in one SynchData.
 */
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Text;
using System.Collections.Generic;
namespace ECApi.BillSynchData
{
    /// <summary>
    /// 仓库其它入库
    /// </summary>
    public class WarehouseStockIn : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            string Platform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sh = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.ReceiptId,A.ReceiptDate,A.BranchId,GW1.GYCode gyWareCode,GW2.GYCode gyWareCodeOut,A.Remark,A.CreateUserName,A.CreateTime,A.WarehouseId");
            strSql.AppendLine("FROM dbo.ErpReceipt A ");
            // GYAPIWarehouse is joined twice under separate aliases: GW1 maps WarehouseId to
            // gyWareCode and GW2 maps FromWarehouseId to gyWareCodeOut.
            strSql.AppendLine("LEFT JOIN GYAPIWarehouse GW1 ON A.WarehouseId = GW1.WarehouseId ");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GW1.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN GYAPIWarehouse GW2 ON A.FromWarehouseId = GW2.WarehouseId");
            // Each alias needs its own platform condition; leaving one out would let that side
            // join mapping rows of every platform.
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GW2.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE A.ReceiptId = @ReceiptId");

            SqlParameterList parameterList = new SqlParameterList();
            parameterList.Add("ReceiptId", BillId);
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            // The same builder and SQLHelper carry on into the detail batch, which filters goods
            // by the same ReceiptId parameter name as the header.
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity,MAX(A.Price) AS Price,MAX(A.Remark) AS Remark ");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpReceiptGoods A ");
            strSql.AppendLine("JOIN dbo.ErpReceiptGoodsDetail B ON A.ReceiptGoodsId = B.ReceiptGoodsId ");
            strSql.AppendLine("WHERE A.ReceiptId = @ReceiptId");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            //明细信息
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode,TA.Price,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            // The four-key barcode match supplies BarCode, GYItem_code, GYItem_name and SkuCode;
            // an unmatched combination keeps its quantity with these columns null.
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            parameterList = new SqlParameterList();
            parameterList.Add("ReceiptId", BillId);
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt2 = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            // BillId is passed back alongside the two tables.
            return new SynchData(BillId, new { MainData = dt, GoodsDetailData = dt2 });
        }
    }
}
