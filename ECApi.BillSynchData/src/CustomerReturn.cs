/*
 * Loads one customer return as three tables. The first holds express and member details from the
 * customer's member mapping. The second is a header row with the mapped warehouse and customer
 * codes, the settlement account type and the warehouse virtual flag. The third holds the goods
 * lines, aggregated per goods, color, size and spec, with barcode and SKU codes. When
 * SynchPlatform from dicWhere is not blank, it restricts each mapping join to that platform and is
 * passed as @PlatformType next to @ReturnID. The results are returned under MainData,
 * GoodsDetailData and dtExpressData.
 */
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Data;
using System.Text;
using System.Collections.Generic;

namespace ECApi.BillSynchData
{
    public class CustomerReturn : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string SynchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");
            SQLHelper sqlHelper = new SQLHelper();
            StringBuilder sbStr = new StringBuilder();

            sbStr.Length = 0;
            sbStr.AppendLine("SELECT gv.GYVipCode,gv.GYVipName,gv.GYExpress_code,gv.GYReceiver_mobile,gv.GYReceiver_address");
            sbStr.AppendLine(",gv.GYReceiver_state,gv.GYReceiver_city,gv.GYReceiver_district");
            sbStr.AppendLine("FROM dbo.ErpReturn A WITH(NOLOCK) ");
            // This is an inner join, so when the customer has no member mapping (for the given
            // platform, if one is set) the express table comes back empty, while the header and
            // lines below still load.
            sbStr.AppendLine("JOIN dbo.GYAPICustomerVip gv WITH(NOLOCK) ON A.CustomerId = gv.CustomerId ");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sbStr.AppendLine(" AND gv.PlatformType = @PlatformType");
            sbStr.AppendLine("WHERE A.ReturnID = @ReturnID");
            SqlParameterList sqlPara = new SqlParameterList();
            sqlPara.Add("ReturnID", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlPara.Add("PlatformType", SynchPlatform);
            DataTable dtExpress = sqlHelper.ExecuteDataTableUnCommitted(sbStr.ToString(), sqlPara);

            sbStr.Length = 0;
            sbStr.AppendLine("SELECT A.ReturnID,A.ReturnDate,A.BranchId,GC.GYCode gyCustCode,C.CustomerName,GW.GYCode gyWareCode,A.CreateUserName");
            sbStr.AppendLine(",A.CreateTime,A.Remark,BCM.AccountType,A.BillSource,A.WarehouseId,A.CustomerId,W.IsVirtual");
            sbStr.AppendLine("FROM dbo.ErpReturn A");
            sbStr.AppendLine("LEFT JOIN ErpWarehouse W WITH(NOLOCK)  ON A.WarehouseId = W.WarehouseId");
            sbStr.AppendLine("LEFT JOIN GYAPIWarehouse GW ON A.WarehouseId = GW.WarehouseId");
            // As in the member join, the platform test sits in the ON clause, so a missing
            // warehouse or customer mapping leaves gyWareCode or gyCustCode NULL instead of
            // dropping the header row.
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sbStr.AppendLine(" AND GW.PlatformType = @PlatformType");
            sbStr.AppendLine("LEFT JOIN GYAPICustomer GC ON A.CustomerId = GC.CustomerId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sbStr.AppendLine(" AND GC.PlatformType = @PlatformType");
            sbStr.AppendLine("LEFT JOIN ErpCustomer C ON A.CustomerId = C.CustomerId ");
            // AccountType is reached through the customer's AccountId, so it is NULL when either
            // the customer row or its settlement account is missing.
            sbStr.AppendLine("LEFT JOIN ErpFnSettlementAccount BCM ON C.AccountId = BCM.AccountId");
            sbStr.AppendLine("WHERE A.ReturnID =@ReturnID");
            sqlPara = new SqlParameterList();
            sqlPara.Add("ReturnID", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlPara.Add("PlatformType", SynchPlatform);
            DataTable dt = sqlHelper.ExecuteDataTableUnCommitted(sbStr.ToString(), sqlPara);

            sbStr.Length = 0;
            // Detail lines with the same goods, color, size and spec are summed into one row; for
            // example, quantities 4 and 1 give 5. MAX picks a single price and remark when the
            // lines disagree. The SELECT that reads #BillDetailInfo is sent in the same command
            // that creates it.
            sbStr.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.Price) Price,MAX(A.Remark) Remark");
            sbStr.AppendLine("INTO #BillDetailInfo");
            sbStr.AppendLine("FROM ErpReturnGoods A");
            sbStr.AppendLine("JOIN ErpReturnGoodsDetail B ON A.ReturnGoodsID = B.ReturnGoodsID");
            sbStr.AppendLine("WHERE A.ReturnID  = @ReturnID");
            sbStr.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");
            sbStr.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Price,TA.Remark");
            sbStr.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            sbStr.AppendLine("FROM #BillDetailInfo TA");
            sbStr.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sbStr.AppendLine(" AND GBC.PlatformType = @PlatformType");
            sbStr.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            sbStr.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            sbStr.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");
            sqlPara = new SqlParameterList();
            sqlPara.Add("ReturnID", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlPara.Add("PlatformType", SynchPlatform);
            DataTable dtDetail = sqlHelper.ExecuteDataTableUnCommitted(sbStr.ToString(), sqlPara);


            return new SynchData(BillId, new { MainData = dt, GoodsDetailData = dtDetail, dtExpressData = dtExpress});
        }
    }
}
