/*
 * Builds the synchronisation payload for one shop-return bill from ErpReceipt, using the same
 * header, grouping and barcode queries as the customer-return loader but without a NOLOCK hint on
 * the header read. The header row carries the warehouse's and customer's GYCode mappings, and the
 * detail rows carry summed quantities with item codes. Both tables return in one SynchData.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using System.Collections.Generic;
using System.Text;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 门店退货单
    /// </summary>
    public class ReceiptShopReturn : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            string Platform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sh = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.ReceiptId,A.ReceiptDate,A.BranchId,gw.GYCode gyWareCode,gc.GYCode gyCustCode,A.Remark,A.CreateUserName,A.CreateTime,A.BillSource");
            strSql.AppendLine(",A.WarehouseId,A.CustomerId");
            strSql.AppendLine("FROM dbo.ErpReceipt A ");
            strSql.AppendLine("LEFT JOIN dbo.GYAPIWarehouse gw ON A.WarehouseId = gw.WarehouseId ");
            // The platform condition sits in the ON clause of the warehouse join, so it can blank
            // gyWareCode but never removes the receipt row itself.
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GW.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.GYAPICustomer gc ON A.CustomerId = gc.CustomerId ");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND gc.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE A.ReceiptId = @ReceiptId");

            SqlParameterList parameterList = new SqlParameterList();
            parameterList.Add("ReceiptId", BillId);
            // BillId binds to @ReceiptId as a parameter rather than being spliced into the SQL
            // text.
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            strSql.Length = 0;
            // MAX(A.Price) and MAX(A.Remark) pick a single value per group: lines priced 10 and 12
            // for one goods, colour, size and spec give Price 12.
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
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            // The goods join supplies GoodsNo; a GoodsId missing from ErpGoods leaves GoodsNo null
            // while the row stays.
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            parameterList = new SqlParameterList();
            parameterList.Add("ReceiptId", BillId);
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt2 = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            // MainData holds the header table and GoodsDetailData holds the grouped lines.
            return new SynchData(BillId, new { MainData = dt, GoodsDetailData = dt2 });
        }
    }
}
