/*
 * Pushes goods master data to the remote platform in two stages, then refreshes the local barcode
 * mapping tables. Upload turns each main row into a product item and posts them all in one
 * request. Only when that post succeeds does it build SKU items, post them, and pass a copy of the
 * SKU table to ReLoadGyBarCode. ReLoadGyBarCode rewrites GYAPIBarCode for the uploaded goods and
 * rebuilds View_GYAPIBarCode inside a single TryOpen callback. Download is not supported.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.Pritalia.Entities.Request;
using ECApi.Pritalia.Entities.Request.GoodsData;
using ECApi.Pritalia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ECApi.Pritalia.Synch
{
    public class GoodsInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
           
            DataTable dtGoodsMain = synchRequest.GetData<DataTable>("GoodsMain");
            DataTable dtGoodsSku = synchRequest.GetData<DataTable>("GoodsSku");
            if (dtGoodsMain == null || dtGoodsMain.Rows.Count == 0)
                throw new Exception("找不到货品信息");
            // The copy is what ReLoadGyBarCode turns into a temp table, so it must carry GoodsNo,
            // GoodsName, Sku, BarCode, SizeCode and ColorCode, because the reload SQL selects
            // those columns.
            DataTable copyData = dtGoodsSku.Copy();

            ProductsAddRequest productsAdd = new ProductsAddRequest();
            productsAdd.BranchId = synchRequest.BranchId;
            productsAdd.productsItems = new List<ProductsItem>();
            foreach (DataRow dr in dtGoodsMain.Rows)
            {
                ProductsItem pItem = new ProductsItem();
                pItem.is_on_sale = 1;
                pItem.goods_id = DataConverter.ToLong(dr["GoodsId"]);
                pItem.disable = 1;
                pItem.add_time = DateTime.Now;
                pItem.goods_sn = DataConverter.ToString(dr["GoodsNo"]);
                pItem.goods_name = DataConverter.ToString(dr["GoodsName"]);
                pItem.goods_name = Function.RegexChar(pItem.goods_name);
                pItem.sp = 1;

                // The product-type column is optional and is read only when present, since
                // DataRow's indexer throws for an unknown column name; the supplier, category,
                // brand and year columns below must exist.
                if (dtGoodsMain.Columns.Contains("商品类型"))
                    pItem.goods_sname = DataConverter.ToString(dr["商品类型"]);
                pItem.ghsdm = DataConverter.ToString(dr["GYSupplyCode"]);
                pItem.cat_code = DataConverter.ToString(dr["GYCategoryId"]);
                pItem.brand_code = DataConverter.ToString(dr["GYBrandId"]);
                pItem.year_code = DataConverter.ToString(dr["YearCode"]);
                productsAdd.productsItems.Add(pItem);
            }
            // If this single product post fails, its result is returned as-is, and neither the SKU
            // post nor the barcode reload runs.
            SynchResult synchResult = RequestUtility.PostGetJson(productsAdd);
            if (synchResult.IsSuccess)
            {
                SkusAddRequest skusAdd = new SkusAddRequest();
                skusAdd.BranchId = synchRequest.BranchId;
                skusAdd.skuItems = new List<SkuItem>();
                // Each SKU row yields one item per non-blank barcode. A row with both GbBarCode
                // and WbBarCode gives two items that differ only in sta_barcode, a row with one
                // gives one, and a row with neither gives one item without sta_barcode.
                foreach(DataRow dr in dtGoodsSku.Rows)
                {
                    string gbBarCode = DataConverter.ToString(dr["GbBarCode"]);
                    string wgbBarCode = DataConverter.ToString(dr["WbBarCode"]);
                    if (!string.IsNullOrWhiteSpace(gbBarCode))
                    {
                        SkuItem item = new SkuItem();
                        item.goods_sn = DataConverter.ToString(dr["GoodsNo"]);
                        item.color_code = DataConverter.ToString(dr["ColorCode"]);
                        item.size_code = DataConverter.ToString(dr["SizeCode"]);
                        item.sku = DataConverter.ToString(dr["Sku"]);
                        item.barcode = DataConverter.ToString(dr["BarCode"]);
                        item.sta_barcode = gbBarCode;
                        skusAdd.skuItems.Add(item);
                    }
                    if(!string.IsNullOrWhiteSpace(wgbBarCode))
                    {
                        SkuItem item = new SkuItem();
                        item.goods_sn = DataConverter.ToString(dr["GoodsNo"]);
                        item.color_code = DataConverter.ToString(dr["ColorCode"]);
                        item.size_code = DataConverter.ToString(dr["SizeCode"]);
                        item.sku = DataConverter.ToString(dr["Sku"]);
                        item.barcode = DataConverter.ToString(dr["BarCode"]);
                        item.sta_barcode = wgbBarCode;
                        skusAdd.skuItems.Add(item);
                    }
                    if (string.IsNullOrWhiteSpace(gbBarCode) && string.IsNullOrWhiteSpace(wgbBarCode))
                    {
                        SkuItem item = new SkuItem();
                        item.goods_sn = DataConverter.ToString(dr["GoodsNo"]);
                        item.color_code = DataConverter.ToString(dr["ColorCode"]);
                        item.size_code = DataConverter.ToString(dr["SizeCode"]);
                        item.sku = DataConverter.ToString(dr["Sku"]);
                        item.barcode = DataConverter.ToString(dr["BarCode"]);
                        skusAdd.skuItems.Add(item);
                    }
                }            
                // The SKU result replaces the product result as the return value, and the barcode
                // reload runs whether or not this SKU post succeeded.
                synchResult = RequestUtility.PostGetJson(skusAdd);
                this.ReLoadGyBarCode(copyData, synchRequest.BranchId);
            }

            return synchResult;
        }

        /// <summary>
        /// Runs both SQL batches inside one TryOpen callback, so the temp table built from the SKU
        /// rows is created through the same helper that the statements reading it use.
        /// </summary>
        private void ReLoadGyBarCode(DataTable dtGoodsSku,long BranchId)
        {
            ComradeSoft.SqlClient.SQLHelper sqlHelper = new ComradeSoft.SqlClient.SQLHelper();
            sqlHelper.TryOpen((p =>
            {
                string tempTableName = sqlHelper.DataTableToTempTable(dtGoodsSku);
                StringBuilder sbSqlText = new StringBuilder();
                sbSqlText.Length = 0;
                // Deleting by goods number first means re-running an upload does not duplicate
                // rows, and SKUs no longer sent for a goods lose their old rows.
                sbSqlText.AppendLine("DELETE A FROM GYAPIBarCode A WHERE EXISTS(SELECT 1 FROM " + tempTableName + " T WHERE A.GoodsSN = T.GoodsNo)");
                sbSqlText.AppendLine("INSERT INTO dbo.GYAPIBarCode( GYBarcode ,GYItem_code ,GYItem_name , GYSku_code ,GoodsSN ,BarCode ,UpdateTime ,BranchId ,item_sku_id ,PlatformType)");
                sbSqlText.AppendLine("SELECT A.BarCode,A.GoodsNo,A.GoodsName,A.Sku,A.GoodsNo,A.BarCode,GETDATE(),@BranchId,NULL,'百胜E3'");
                sbSqlText.AppendLine("FROM " + tempTableName + " A");
                // SKUs with a blank or NULL size or colour are deleted above but not re-inserted;
                // for example, a GoodsNo sent with one sized and one unsized SKU ends with a
                // single row.
                sbSqlText.AppendLine("WHERE ISNULL(A.SizeCode,'') <> '' AND ISNULL(A.ColorCode,'') <> ''");
                sqlHelper.ExecuteNonQuery(sbSqlText.ToString(),new { BranchId = BranchId });

                sbSqlText.Length = 0;
                // The whole view table is emptied, not just these goods, and is refilled from all
                // of GYAPIBarCode joined to ErpBarCode on BarCode, so barcodes without an
                // ErpBarCode match drop out.
                sbSqlText.AppendLine("DELETE FROM View_GYAPIBarCode");
                sbSqlText.AppendLine("INSERT INTO View_GYAPIBarCode(GoodsId, SizeId, SpecId, ColorId, BranchId, GYItem_name, GYBarcode, GYSku_code, GYItem_code, BarCode, PlatformType)");
                sbSqlText.AppendLine("SELECT B.GoodsId, B.SizeId, B.SpecId, B.ColorId, A.BranchId, MAX(A.GYItem_name) AS GYItem_name, MAX(A.GYBarcode) AS GYBarcode");
                sbSqlText.AppendLine(", MAX(A.GYSku_code) AS GYSku_code, MAX(A.GYItem_code) AS GYItem_code, MAX(A.BarCode) AS BarCode, A.PlatformType");
                sbSqlText.AppendLine("FROM dbo.GYAPIBarCode AS A");
                sbSqlText.AppendLine("INNER JOIN dbo.ErpBarCode AS B ON A.BarCode = B.BarCode");
                // One row is produced per goods/size/spec/colour/branch/platform combination; when
                // several barcodes share a group, each text column takes its own MAX, so the
                // values can come from different rows.
                sbSqlText.AppendLine("GROUP BY B.GoodsId, B.SizeId, B.SpecId, B.ColorId, A.BranchId, A.PlatformType");
                sqlHelper.ExecuteNonQuery(sbSqlText.ToString());
            }));
        }
    }
}
