/*
 * Loads one customer receipt as two tables. The first is its header row, joined to the warehouse
 * and customer codes mapped for the target platform. The second holds its goods lines, collapsed
 * to one row per goods, color, size and spec, with barcode and SKU codes attached. When the
 * optional SynchPlatform entry in dicWhere is not blank, it narrows every mapping join to that
 * platform; when it is blank, the joins match mappings of any platform.
 */
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Data;
using System.Text;
using System.Collections.Generic;

namespace ECApi.BillSynchData
{
    public class CustomerReceipt : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string SynchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");
            SQLHelper sqlHelper = new SQLHelper();
            StringBuilder sbStr = new StringBuilder();

            sbStr.Length = 0;
            sbStr.AppendLine("SELECT A.ReceiptID,A.ReceiptDate,A.BranchId,GW.GYCode gyWareCode,GC.GYCode gyCustCode,A.Remark,A.CreateUserName,A.CreateTime");
            sbStr.AppendLine(",A.WarehouseId,A.CustomerId");
            sbStr.AppendLine("FROM ErpCustReceipt A");
            sbStr.AppendLine("LEFT JOIN GYAPIWarehouse GW ON A.WarehouseId = GW.WarehouseId");
            // The platform test is placed in the ON clause rather than WHERE, so a receipt with no
            // mapping for that platform still returns its header, with gyWareCode or gyCustCode
            // left NULL.
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sbStr.AppendLine(" AND GW.PlatformType = @PlatformType");
            sbStr.AppendLine("LEFT JOIN GYAPICustomer GC ON A.CustomerId = GC.CustomerId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sbStr.AppendLine(" AND GC.PlatformType = @PlatformType");
            sbStr.AppendLine("WHERE A.ReceiptID = @ReceiptID");
            SqlParameterList sqlPara = new SqlParameterList();
            sqlPara.Add("ReceiptID", BillId);
            // The parameter is added under the same condition as the SQL fragments, so the query
            // text and the parameter list stay in step.
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlPara.Add("PlatformType", SynchPlatform);

            DataTable dt = sqlHelper.ExecuteDataTableUnCommitted(sbStr.ToString(), sqlPara);
            sbStr.Length = 0;
            // The temp-table insert and the SELECT that reads #BillDetailInfo are sent as one
            // command. Example: two detail rows of the same goods, color, size and spec with
            // quantities 2 and 3 become one row with Quantity 5; if their prices differ, MAX keeps
            // the higher one.
            sbStr.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity,MAX(A.Price) AS Price,MAX(A.Remark) AS Remark ");
            sbStr.AppendLine("INTO #BillDetailInfo");
            sbStr.AppendLine("FROM dbo.ErpCustReceiptGoods A");
            sbStr.AppendLine("JOIN dbo.ErpCustReceiptGoodsDetail B ON A.ReceiptGoodsID = B.ReceiptGoodsID");
            sbStr.AppendLine("WHERE A.ReceiptID = @ReceiptID");
            sbStr.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");
            sbStr.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode,TA.Price,TA.Remark");
            sbStr.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            sbStr.AppendLine("FROM #BillDetailInfo TA");
            sbStr.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sbStr.AppendLine(" AND GBC.PlatformType = @PlatformType");
            sbStr.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            sbStr.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            sbStr.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");
            sqlPara = new SqlParameterList();
            sqlPara.Add("ReceiptID", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlPara.Add("PlatformType", SynchPlatform);
            DataTable dtDetail = sqlHelper.ExecuteDataTableUnCommitted(sbStr.ToString(), sqlPara);

            return new SynchData(BillId, new { dtMainData = dt, dtDetailData = dtDetail });
        }
    }
}
