/*
 * Builds the synchronisation payload for one distribution delivery bill from ErpDelivery. The
 * header carries warehouse and customer GYCode mappings, the manual number, the bill source and
 * the delivery address. The goods lines are summed per goods, colour, size and spec. The optional
 * platform value narrows the mapping joins, and both tables are returned in a SynchData keyed by
 * the bill id.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using System.Collections.Generic;
using System.Text;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 配销出库单
    /// </summary>
    public class WareDelivery : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            string Platform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sh = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.DeliveryId,A.DeliveryDate,A.BranchId,gw.GYCode gyWareCode,gc.GYCode gyCustCode,A.Remark,A.CreateUserName,A.CreateTime");
            strSql.AppendLine(",A.ManualNo,A.BillSource,A.WarehouseId,A.CustomerId");
            // Contact and address columns come from the CTA join below and are null when the
            // bill's address is not found.
            strSql.AppendLine(",CTA.Contact,CTA.Tel,CTA.State,CTA.City,CTA.District,CTA.Address");
            strSql.AppendLine("FROM dbo.ErpDelivery A WITH(NOLOCK) ");
            strSql.AppendLine("LEFT JOIN dbo.GYAPIWarehouse gw ON A.WarehouseId = gw.WarehouseId ");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND gw.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.GYAPICustomer gc ON A.CustomerId = gc.CustomerId ");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND gc.PlatformType = @PlatformType");
            // The address is matched on both CustomerId and AddressId, so an address id belonging
            // to another customer does not join; this join has no platform filter.
            strSql.AppendLine("LEFT JOIN ErpCustomerAddress CTA ON A.CustomerId = CTA.CustomerId AND A.AddressId = CTA.AddressId");
            strSql.AppendLine("WHERE A.DeliveryId = @DeliveryId");

            SqlParameterList parameterList = new SqlParameterList();
            parameterList.Add("DeliveryId", BillId);
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            strSql.Length = 0;
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity,MAX(A.Price) AS Price,MAX(A.Remark) AS Remark ");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpDeliveryGoods A ");
            strSql.AppendLine("JOIN dbo.ErpDeliveryGoodsDetail B ON A.DeliveryGoodsId = B.DeliveryGoodsId ");
            // Detail lines are selected by DeliveryId through ErpDeliveryGoods and joined to their
            // rows in ErpDeliveryGoodsDetail by DeliveryGoodsId.
            strSql.AppendLine("WHERE A.DeliveryId = @DeliveryId");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            //明细信息
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode,TA.Price,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            // Only the barcode join is platform-filtered in this batch; the goods, colour and size
            // joins match on ids alone.
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            parameterList = new SqlParameterList();
            parameterList.Add("DeliveryId", BillId);
            // Platform is tested again here so the parameter exists exactly when the appended ON
            // conditions reference it.
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt2 = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            return new SynchData(BillId, new { MainData = dt, GoodsDetailData = dt2 });
        }
    }
}
