/*
 * Synchronises goods data in both directions between the local ERP tables and the remote platform.
 * Download fetches a page of items and passes each one to CreadeDownloadBill. That method uses a
 * download-log row keyed by the item's i_id to choose between UpdateGoods and CreateGoods. Both of
 * those end in UpdateSkuInfo, which turns each SKU's "color;size" text into color, size and
 * barcode rows, then calls ReLoadGyBarCode to rebuild the barcode mapping tables. Upload goes the
 * other way: it sends SKUs in batches of 50 with a cost price chosen by the branch option "成本价类型".
 * The same option also decides which price is written as UnitPrice on download.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.Jst.Entities;
using ECApi.Jst.Entities.Request.Goods;
using ECApi.Jst.Entities.Response.Goods;
using ECApi.Jst.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ECApi.Jst.Synch
{
    /// <summary>
    /// 聚水潭商品资料上传下载服务
    /// </summary>
    public class GoodsInfo : ISynch, ICreadeDownloadBill
    {
        /// <summary>
        /// Handles one downloaded item. It rejects items with no i_id, finds or creates the
        /// GoodsInfo log row for the i_id, and then picks one of three paths: the log is already
        /// marked successful, so only update; the goods exist but the log is not marked, so update
        /// and mark it; or create and mark it. Any exception makes the result fail, and the message
        /// is written to the log row so a later download retries the item.
        /// </summary>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            // Same columns that Download copies from "BillData". No rows are added to it in this
            // method, so a successful item returns an empty table.
            DataTable dt = new DataTable();
            dt.Columns.Add("yBillId", typeof(string));
            dt.Columns.Add("billType", typeof(string));
            dt.Columns.Add("billId", typeof(string));

            SynchResult syncResult = new SynchResult();

            MallItemQueryItem mallItem = null;
            try
            {
                // objData wins when present. The "as" cast yields null for any other type, and
                // that null then takes the parse-failure branch below.
                if (billData.objData != null) mallItem = billData.objData as MallItemQueryItem;
                else mallItem = JsonConvert.DeserializeObject<MallItemQueryItem>(billData.objJson);
                // Fills objJson from the object so the log body is set even when the caller passed
                // only objData.
                if (string.IsNullOrWhiteSpace(billData.objJson)) billData.objJson = JsonConvert.SerializeObject(mallItem);
                // Without an i_id the item cannot be keyed in the log, so it is reported as a
                // parse failure instead of being processed.
                if (mallItem == null || string.IsNullOrWhiteSpace(mallItem.i_id))
                {
                    if(string.IsNullOrWhiteSpace(billData.ModuleCode)) //重复支持的情况下，不重复记录报文
                    {
                        GYAPIBillDownloadLog gYAPIBillLog = new GYAPIBillDownloadLog();
                        gYAPIBillLog.ModuleId = "GoodsInfo";
                        // The item has no i_id, so the raw body is stored under a time-based code
                        // instead.
                        gYAPIBillLog.ModuleCode = DateTime.Now.ToString("yyyyMMddHHmmsss");
                        gYAPIBillLog.ModuleBody = billData.objJson;
                        gYAPIBillLog.DownloadTime = DateTime.Now;
                        gYAPIBillLog.PlatformType = EcPlatformType.聚水潭.ToString();
                        EntityHelper.InsertByEntity(gYAPIBillLog);
                    }
                    syncResult.IsSuccess = false;
                    syncResult.errorDesc = "数据解析失败";
                    return syncResult;
                }
                // Per-item log lookup by the fixed ModuleId "GoodsInfo" plus the platform item id.
                GYAPIBillDownloadLog gYAPIBillLog2 = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",new { ModuleId = "GoodsInfo",ModuleCode = mallItem.i_id }); 
                // First time this i_id is seen: a log row is inserted holding the current body,
                // and the success check below then runs against this new object.
                if(gYAPIBillLog2 == null)
                {
                    gYAPIBillLog2 = new GYAPIBillDownloadLog();
                    gYAPIBillLog2.ModuleId = "GoodsInfo";
                    gYAPIBillLog2.ModuleCode = mallItem.i_id;
                    gYAPIBillLog2.ModuleBody = billData.objJson;
                    gYAPIBillLog2.DownloadTime = DateTime.Now;
                    gYAPIBillLog2.PlatformType = EcPlatformType.聚水潭.ToString();
                    EntityHelper.InsertByEntity(gYAPIBillLog2);
                }
                // An item already processed once is only updated, never recreated, so repeated
                // downloads refresh names, prices and SKUs. The stored body and time are refreshed
                // as well.
                if (gYAPIBillLog2.IsSuccee)
                {
                    UpdateGoods(mallItem, billData.BranchId);
                    gYAPIBillLog2.ModuleBody = billData.objJson;//刷新一次报文，有可能上次报文解析异常，其实最新报文没有异常
                    gYAPIBillLog2.DownloadTime = DateTime.Now;
                    EntityHelper.UpdateByEntity(gYAPIBillLog2);
                    syncResult.IsSuccess = true;
                    syncResult.errorDesc = "单据已操作";
                    return syncResult;
                }
                // Goods with this number exist but the log is not marked successful, for example
                // when an earlier run failed after creating the goods. They are updated, and the
                // log is linked to the existing GoodsNo.
                ErpGoods spdEntity = EntityHelper.GetEntityByWhere_NoLock<ErpGoods>("WHERE GoodsNo = @i_id",new { i_id = mallItem.i_id });
                if (spdEntity != null)
                {//单据已生成
                    UpdateGoods(mallItem, billData.BranchId);//不存在依旧进行更新，以此方法进行手工重试
                    // Updates the log by its key rather than through the loaded gYAPIBillLog2
                    // object, so that object in memory keeps its old values.
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true ,BillType = "ErpGoods",BillSummary = "货品资料",BillId = spdEntity.GoodsNo },
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "GoodsInfo", ModuleCode = mallItem.i_id });
                    syncResult.IsSuccess = true;
                    syncResult.errorDesc = "单据已生成,请检查数据";
                    return syncResult;
                }
                // Creation path. Clearing ExceptionMsg keeps an earlier failure message from
                // staying on a row that is now marked successful.
                CreateGoods(mallItem, billData.BranchId);
                EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpGoods", BillSummary = "货品资料", BillId = mallItem.i_id, ExceptionMsg = "" },
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "GoodsInfo", ModuleCode = mallItem.i_id });
                syncResult.IsSuccess = true;
                syncResult.errorDesc = "操作成功";
                syncResult.AddDatas(new { BillData = dt });
                return syncResult;
            }
            catch (Exception ex)
            {
                // Exceptions from lookups, creation, updates or SKU parsing all land here and are
                // returned as the error description.
                syncResult.IsSuccess = false;
                syncResult.errorDesc = ex.Message;
                // When parsing itself threw, mallItem is null and there is no key to update the
                // log with.
                if (mallItem != null)
                {//记录处理异常
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, ExceptionMsg = ex.Message },
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "GoodsInfo", ModuleCode = mallItem.i_id.ToString() });
                }
                return syncResult;
            }

        }

        /// <summary>
        /// 从聚水潭获取到的货品信息创建货品资料
        /// </summary>
        /// <param name="mallItemQueryItem">聚水潭货品信息</param>
        /// <param name="Lever2BranchId">二级域ID</param>
        public void CreateGoods(MallItemQueryItem mallItemQueryItem, long Lever2BranchId)
        {
            // All lookups are resolved before the transaction. The supplier is matched on GyCode,
            // the role category is the one named "默认", the brand is matched by name, and the
            // category uses a fallback chain.
            StringBuilder sb = new StringBuilder();
            // Option rule: 0 means UnitPrice comes from c_price. Any other value means s_price,
            // and a positive value is also a price-type id that gets its own row holding c_price.
            // For example, 3 gives UnitPrice = s_price plus an ErpGoodsPriceType row with PriceId
            // 3 and c_price; -1 gives UnitPrice = s_price and no extra row.
            int CostPriceType = ECApiUtils.GetGyOptionIntByBranchId("成本价类型", Lever2BranchId);
            // A null supplier_id becomes 0 through GetValueOrDefault, so the lookup is for GyCode
            // "0".
            GYAPISupply gyApiSupply = EntityHelper.GetEntityByField<GYAPISupply>("GyCode", mallItemQueryItem.supplier_id.GetValueOrDefault().ToString());
            ErpBaseGoodsRoleCategory spdRoleItem = EntityHelper.GetEntityByField<ErpBaseGoodsRoleCategory>("RoleCategory", "默认");
            ErpBaseGoodsBrand spdBrand = EntityHelper.GetEntityByField<ErpBaseGoodsBrand>("BrandName", mallItemQueryItem.brand);
            // Category fallback: the named category, then the stored category named "默认", then an
            // unsaved object named "默认" whose CategoryId keeps its default. For example, an
            // unknown c_name with a stored "默认" uses the stored one.
            ErpBaseGoodsCategory spdCat = null;
            if (!string.IsNullOrWhiteSpace(mallItemQueryItem.c_name)) spdCat = EntityHelper.GetEntityByField<ErpBaseGoodsCategory>("CategoryName", mallItemQueryItem.c_name);
            if (spdCat == null || spdCat.CategoryName == null) spdCat = EntityHelper.GetEntityByField<ErpBaseGoodsCategory>("CategoryName", "默认");
            if (spdCat == null || spdCat.CategoryName == null) { spdCat = new ErpBaseGoodsCategory(); spdCat.CategoryName = "默认"; }
            ErpGoods goodsItem = new ErpGoods();
            // Placeholder id. The real id comes from the insert inside the transaction and is
            // written back there.
            goodsItem.GoodsId = 0;
            goodsItem.GoodsNo = mallItemQueryItem.i_id;
            goodsItem.GoodsName = mallItemQueryItem.name;
            goodsItem.GoodsRemark = mallItemQueryItem.remark;
            goodsItem.CategoryId = spdCat.CategoryId;
            goodsItem.CategoryName = spdCat.CategoryName;
            goodsItem.Status = "正常";
            goodsItem.GoodsType = "实物";
            // If the brand name is not found, BrandId stays 0 and BrandName is left unset.
            goodsItem.BrandId = 0;
            if (spdBrand != null)
            {
                goodsItem.BrandId = spdBrand.BrandId;
                goodsItem.BrandName = spdBrand.BrandName;
            }
            // Requires a role category named "默认" to exist. Without one this line throws, and
            // CreadeDownloadBill records the message.
            goodsItem.RoleCategoryId = spdRoleItem.RoleCategoryId;
            goodsItem.RoleCategory = spdRoleItem.RoleCategory;
            if (CostPriceType == 0) goodsItem.UnitPrice = mallItemQueryItem.c_price.GetValueOrDefault();
            else goodsItem.UnitPrice = mallItemQueryItem.s_price.GetValueOrDefault();

            goodsItem.BranchId = (int)Lever2BranchId;
            goodsItem.CreateTime = DateTime.Now;
            goodsItem.CreateUserName = "聚水潭下载";
            goodsItem.UpdateTime = DateTime.Now;
            goodsItem.UpdateUserName = "聚水潭下载";
            goodsItem.IsHasSku = true;
            goodsItem.SupplyGoodsNo = mallItemQueryItem.supplier_i_id;
            if (gyApiSupply != null)
            {
                goodsItem.SupplyId = gyApiSupply.SupplyId;
            }
            // Likewise requires a spec named "0". Its SpecId is the only spec used for this goods'
            // spec row.
            ErpBaseGoodsSpec spdSpecItem = EntityHelper.GetEntityByField<ErpBaseGoodsSpec>("SpecName", "0");
            ErpGoodsSpec gssItem = new ErpGoodsSpec();
            gssItem.GoodsId = goodsItem.GoodsId;
            gssItem.SpecId = spdSpecItem.SpecId;
            gssItem.SpecName = spdSpecItem.SpecName;
            gssItem.CreateTime = DateTime.Now;
            gssItem.CreateUserName = "聚水潭下载";
            gssItem.UpdateTime = DateTime.Now;
            gssItem.UpdateUserName = "聚水潭下载";
            gssItem.IsEnable = true;
            ErpGoodsPriceType PriceTypeItem = null;
            if (CostPriceType > 0)
            {
                ErpBasePriceType basePriceType = EntityHelper.GetEntityById<ErpBasePriceType>(CostPriceType.ToString());
                PriceTypeItem = new ErpGoodsPriceType();
                PriceTypeItem.PriceId = CostPriceType;
                if (basePriceType != null) PriceTypeItem.PriceName = basePriceType.PriceName;
                // The price-type row always holds c_price, even though UnitPrice took s_price for
                // this option value.
                PriceTypeItem.UnitPrice = mallItemQueryItem.c_price.GetValueOrDefault();
                PriceTypeItem.CreateTime = DateTime.Now;
                PriceTypeItem.CreateUserName = "聚水潭下载";
                PriceTypeItem.UpdateTime = DateTime.Now;
                PriceTypeItem.UpdateUserName = "聚水潭下载";
            }
            // The goods, price-type and spec inserts all use the helper passed into TryTran, and
            // the child rows take the goods id produced by the first insert.
            new SQLHelper().TryTran(sqlHelper =>
            {
                object goodsId = EntityHelper.InsertByEntity(goodsItem, false, sqlHelper);
                // The insert returns the new key as an object. It is converted and written back to
                // goodsItem so UpdateSkuInfo links SKUs to the stored goods.
                int GoodsId = ComradeSoft.Common.DataConverter.ToInt(goodsId);
                goodsItem.GoodsId = GoodsId;
                // The price row depends on a positive cost price type; the spec row is always
                // inserted.
                if (PriceTypeItem != null)
                {
                    PriceTypeItem.GoodsId = GoodsId;
                    EntityHelper.InsertByEntity(PriceTypeItem, false, sqlHelper);
                }
                gssItem.GoodsId = GoodsId;
                EntityHelper.InsertByEntity(gssItem, false, sqlHelper);
            });
            // SKUs are handled after and outside the transaction. If SKU parsing throws, the goods
            // row already exists, so a retry goes down the existing-goods path in
            // CreadeDownloadBill.
            UpdateSkuInfo(mallItemQueryItem, goodsItem, Lever2BranchId);
        }

        /// <summary>
        /// 从聚水潭获取到的货品信息更新现有货品资料
        /// </summary>
        /// <param name="mallItemQueryItem">聚水潭货品信息</param>
        /// <param name="Lever2BranchId">二级域ID</param>
        public void UpdateGoods(MallItemQueryItem mallItemQueryItem, long Lever2BranchId)
        {
            // A brand that is not found leaves the stored brand unchanged, because the brand
            // columns are then left out of the UPDATE.
            ErpBaseGoodsBrand basebrand = EntityHelper.GetEntityByField<ErpBaseGoodsBrand>("BrandName", mallItemQueryItem.brand);
            int CostPriceType = ECApiUtils.GetGyOptionIntByBranchId("成本价类型", Lever2BranchId);
            // Item's GoodsId keys the price-type lookup and the SKU links. Matching is by GoodsNo,
            // which is the platform i_id.
            ErpGoods Item = EntityHelper.GetEntityByField<ErpGoods>("GoodsNo", mallItemQueryItem.i_id);
            long GoodsId = Item.GoodsId;
            StringBuilder sb = new StringBuilder();
            sb.Length = 0;
            sb.AppendLine("UPDATE ErpGoods SET GoodsName = @GoodsName,GoodsRemark = @GoodsRemark");
            // Same option rule as CreateGoods: 0 writes c_price, anything else writes s_price.
            // Both values are passed as parameters, and the SQL text names only one of them.
            if (CostPriceType == 0) sb.AppendLine(",UnitPrice = @CUnitPrice");
            else sb.AppendLine(",UnitPrice = @UnitPrice");
            if (basebrand != null)
            {
                sb.AppendLine(",BrandId = @BrandId,BrandName = @BrandName");
            }
            sb.AppendLine("WHERE GoodsNo = @GoodsNo");
            // For a positive option, the goods-level price-type row is inserted if missing and
            // otherwise has its UnitPrice overwritten with c_price. These writes happen before the
            // main UPDATE, not in a shared transaction.
            if (CostPriceType > 0)
            {
                ErpGoodsPriceType goodsPriceType = EntityHelper.GetEntityByWhere_NoLock<ErpGoodsPriceType>("WHERE GoodsId = @GoodsId AND PriceId = @PriceId", new { GoodsId = GoodsId, PriceId = CostPriceType });
                if (goodsPriceType == null)
                {//不存在的时候对商品其他成本进行添加
                    ErpBasePriceType basePriceType = EntityHelper.GetEntityById<ErpBasePriceType>(CostPriceType.ToString());
                    goodsPriceType = new ErpGoodsPriceType();
                    goodsPriceType.PriceId = CostPriceType;
                    if (basePriceType != null) goodsPriceType.PriceName = basePriceType.PriceName;
                    goodsPriceType.UnitPrice = mallItemQueryItem.c_price.GetValueOrDefault();
                    goodsPriceType.CreateTime = DateTime.Now;
                    goodsPriceType.CreateUserName = "聚水潭下载";
                    goodsPriceType.UpdateTime = DateTime.Now;
                    goodsPriceType.UpdateUserName = "聚水潭下载";
                    goodsPriceType.GoodsId = GoodsId;
                    EntityHelper.InsertByEntity(goodsPriceType);
                }
                else
                {
                    goodsPriceType.UnitPrice = mallItemQueryItem.c_price.GetValueOrDefault();
                    EntityHelper.UpdateByEntity(goodsPriceType);
                }
            }
            // When basebrand is null the SQL contains no brand columns, so the 0 and empty brand
            // values are never written.
            new SQLHelper().ExecuteNonQuery(sb.ToString(), new
            {
                GoodsName = mallItemQueryItem.name,
                GoodsRemark = mallItemQueryItem.remark,
                CUnitPrice = mallItemQueryItem.c_price.GetValueOrDefault(),
                UnitPrice = mallItemQueryItem.s_price.GetValueOrDefault(),
                GoodsNo = mallItemQueryItem.i_id,
                BrandId = basebrand == null ? 0 : basebrand.BrandId,
                BrandName = basebrand == null ? "" : basebrand.BrandName
            });
            // The ErpGoods object loaded above is passed on, so SKU links use its stored GoodsId.
            UpdateSkuInfo(mallItemQueryItem, Item, Lever2BranchId);
        }

        /// <summary>
        /// 从聚水潭更新SKU资料
        /// </summary>
        /// <param name="mallItemQueryItem">聚水潭货品信息</param>
        /// <param name="goodsItem">货品资料对象</param>
        /// <param name="Lever2BranchId">二级域ID</param>
        public void UpdateSkuInfo(MallItemQueryItem mallItemQueryItem, ErpGoods goodsItem, long Lever2BranchId)
        {
            // gssItem is never inserted in this method. It only supplies the SpecId for new
            // barcode rows.
            ErpBaseGoodsSpec spdSpecItem = EntityHelper.GetEntityByField<ErpBaseGoodsSpec>("SpecName", "0");
            ErpGoodsSpec gssItem = new ErpGoodsSpec();
            gssItem.GoodsId = goodsItem.GoodsId;
            gssItem.SpecId = spdSpecItem.SpecId;
            gssItem.SpecName = spdSpecItem.SpecName;
            gssItem.CreateTime = DateTime.Now;
            gssItem.CreateUserName = "聚水潭下载";
            gssItem.UpdateTime = DateTime.Now;
            gssItem.UpdateUserName = "聚水潭下载";
            gssItem.IsEnable = true;

            // One row per processed SKU. The columns match what the temp-table SQL in
            // ReLoadGyBarCode reads.
            DataTable dtGoodsSku = new DataTable();
            dtGoodsSku.Columns.Add("BarCode", typeof(string));
            dtGoodsSku.Columns.Add("GoodsNo", typeof(string));
            dtGoodsSku.Columns.Add("GoodsName", typeof(string));
            dtGoodsSku.Columns.Add("Sku", typeof(string));

            // The goods' existing color and size links are loaded once. A null result is replaced
            // with an empty list so the lookups below stay simple.
            List<ErpGoodsColor> gcList = EntityHelper.GetListByWhere_NoLock<ErpGoodsColor>("WHERE GoodsId = @GoodsId", new { GoodsId = goodsItem.GoodsId });
            List<ErpGoodsSize> gsList = EntityHelper.GetListByWhere_NoLock<ErpGoodsSize>("WHERE GoodsId = @GoodsId", new { GoodsId = goodsItem.GoodsId });
            if (gcList == null) gcList = new List<ErpGoodsColor>();
            if (gsList == null) gsList = new List<ErpGoodsSize>();

            // These lists hold only new rows, so a color or size shared by several SKUs is queued
            // once. They are inserted together after the loop.
            List<ErpGoodsColor> gcAddList = new List<ErpGoodsColor>();//颜色属性明细对象
            List<ErpGoodsSize> gsAddList = new List<ErpGoodsSize>();//尺码属性明细对象
            List<ErpBarCode> bcAddList = new List<ErpBarCode>();//条码明细对象

            bool blError = false;
            //循环sku生成sku条码资料
            foreach (JstSku skuItem in mallItemQueryItem.skus)
            {
                // SKUs with blank properties are skipped completely: no barcode and no mapping
                // row.
                if (string.IsNullOrWhiteSpace(skuItem.properties_value)) continue;
                // Full-width semicolons are normalised first. For example, "红色；XL" becomes
                // "红色;XL", giving color 红色 and size XL. Parts after the second are ignored, and
                // fewer than two parts aborts the whole item.
                skuItem.properties_value = skuItem.properties_value.Replace('；', ';');
                List<string> propertyParts = skuItem.properties_value.Split(';').ToList();//获取输入的属性
                if (propertyParts.Count < 2) throw new Exception("规格信息无法解析");
                string color = propertyParts[0];//默认输入的第一列为颜色
                string Size = propertyParts[1];//默认输入的第二列为尺码
                //尺码属性判断
                ErpGoodsSize gsizeItem = gsAddList.Find(p => p.Size == Size);
                if (gsizeItem == null)
                {
                    ErpBaseGoodsSize baseSize = EntityHelper.GetEntityByField<ErpBaseGoodsSize>("Size", Size);
                    if (baseSize == null) throw new Exception("找不到尺码信息：" + Size);
                    gsizeItem = gsList.Find(p => p.SizeId == baseSize.SizeId);
                    if (gsizeItem == null)
                    {
                        gsizeItem = new ErpGoodsSize();
                        gsizeItem.GoodsId = goodsItem.GoodsId;
                        gsizeItem.SizeId = baseSize.SizeId;
                        gsizeItem.Size = baseSize.Size;
                        gsizeItem.SizeClass = baseSize.ClassName;
                        gsizeItem.IsEnable = true;
                        gsizeItem.CreateTime = DateTime.Now;
                        gsizeItem.CreateUserName = "聚水潭下载";
                        gsizeItem.UpdateTime = DateTime.Now;
                        gsizeItem.UpdateUserName = "聚水潭下载";
                        gsAddList.Add(gsizeItem);//添加至创建集合
                    }
                }
                // Colors work like sizes, except that a color missing from the base table is
                // created instead of failing.
                ErpGoodsColor gcolorItem = gcAddList.Find(p => p.ColorDesc == color);
                if (gcolorItem == null)
                {
                    ErpBaseGoodsColor baseColor = EntityHelper.GetEntityByField<ErpBaseGoodsColor>("ColorDesc", color);
                    if (baseColor == null)
                    {
                        // New color code is the largest numeric ColorCode plus one, left-padded to
                        // three digits. For example, a max of 41 gives "042", and 999 gives "1000"
                        // because PadLeft never truncates.
                        int col = new SQLHelper().ExecuteScalar_Int(@"SELECT MAX(CAST(ColorCode AS INT))+1 FROM dbo.ErpBaseGoodsColor WHERE ISNUMERIC(ColorCode) = 1");
                        baseColor = new ErpBaseGoodsColor();
                        baseColor.ColorCode = col.ToString().PadLeft(3, '0');
                        baseColor.ColorDesc = color;
                        baseColor.ColorGroup = "默认";
                        baseColor.ColorRemark = "聚水潭";
                        baseColor.IsEnable = true;
                        baseColor.CreateTime = DateTime.Now;
                        baseColor.CreateUserName = "聚水潭下载";
                        baseColor.UpdateTime = DateTime.Now;
                        baseColor.UpdateUserName = "聚水潭下载";
                        // The base color is inserted at once, outside the later transaction, so
                        // its id is available for the link and barcode. It stays stored even if a
                        // later SKU throws.
                        object colorId = EntityHelper.InsertByEntity(baseColor);
                        baseColor.ColorId = ComradeSoft.Common.DataConverter.ToInt(colorId);
                    }
                    gcolorItem = gcList.Find(p => p.ColorId == baseColor.ColorId);
                    if (gcolorItem == null)
                    {
                        gcolorItem = new ErpGoodsColor();
                        gcolorItem.GoodsId = goodsItem.GoodsId;
                        gcolorItem.ColorId = baseColor.ColorId;
                        gcolorItem.ColorGroup = baseColor.ColorGroup;
                        gcolorItem.ColorCode = baseColor.ColorCode;
                        gcolorItem.ColorDesc = baseColor.ColorDesc;
                        gcolorItem.IsEnable = true;
                        gcolorItem.CreateTime = DateTime.Now;
                        gcolorItem.CreateUserName = "聚水潭下载";
                        gcolorItem.UpdateTime = DateTime.Now;
                        gcolorItem.UpdateUserName = "聚水潭下载";
                        gcAddList.Add(gcolorItem);//添加至创建集合
                    }
                }
                // The platform sku_id is used as the barcode. An existing barcode is left as it
                // is, but its SKU still gets a mapping row below.
                ErpBarCode barcodeItem = EntityHelper.GetEntityByField<ErpBarCode>("BarCode", skuItem.sku_id);
                if (barcodeItem == null)
                {
                    barcodeItem = new ErpBarCode();
                    barcodeItem.GoodsId = goodsItem.GoodsId;
                    barcodeItem.SpecId = gssItem.SpecId;
                    barcodeItem.ColorId = gcolorItem.ColorId;
                    barcodeItem.SizeId = gsizeItem.SizeId;
                    barcodeItem.BarCode = skuItem.sku_id;
                    barcodeItem.BarCodeNature = "内部码";
                    barcodeItem.BranchId = Lever2BranchId;
                    barcodeItem.CreateTime = DateTime.Now;
                    barcodeItem.CreateUserName = "聚水潭下载";
                    barcodeItem.UpdateTime = DateTime.Now;
                    barcodeItem.UpdateUserName = "聚水潭下载";
                    bcAddList.Add(barcodeItem);
                }
                dtGoodsSku.Rows.Add(new object[] { skuItem.sku_id, goodsItem.GoodsNo, goodsItem.GoodsName, skuItem.sku_id });
            }
            // Links and barcodes are inserted together through the one helper passed to TryTran.
            // This runs only after every SKU has parsed.
            new SQLHelper().TryTran(sqlHelper =>
            {
                if (gcAddList.Count > 0) EntityHelper.InsertByEntity(gcAddList, false, sqlHelper);
                if (gsAddList.Count > 0) EntityHelper.InsertByEntity(gsAddList, false, sqlHelper);
                if (bcAddList.Count > 0) EntityHelper.InsertByEntity(bcAddList, false, sqlHelper);
            });
            // Runs after the inserts so the join on ErpBarCode inside ReLoadGyBarCode can see the
            // new barcodes.
            ReLoadGyBarCode(dtGoodsSku, Lever2BranchId);
        }

        /// <summary>
        /// Queries one page of platform items using the caller's paging and optional filters, then
        /// processes each item through CreadeDownloadBill. has_next is returned so the caller can
        /// request the next page.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("yBillId", typeof(string));
            dt.Columns.Add("billType", typeof(string));
            dt.Columns.Add("billId", typeof(string));

            MallItemQueryRequest mqRequest = new MallItemQueryRequest();
            mqRequest.BranchId = synchDownload.BranchId;
            mqRequest.page_index = synchDownload.PageIndex;
            mqRequest.page_size = synchDownload.PageSize;
            if (synchDownload.ContainsKey("BeginModifiedTime")) mqRequest.modified_begin = synchDownload.GetWhereItem_Date("BeginModifiedTime");
            if (synchDownload.ContainsKey("EndModifiedTime")) mqRequest.modified_end = synchDownload.GetWhereItem_Date("EndModifiedTime");
            // BillId is a comma list of item ids. For example, "A1,B2" becomes ["A1","B2"].
            if (synchDownload.ContainsKey("BillId")) mqRequest.i_ids = synchDownload.GetWhereItem_String("BillId", "").Split(',').ToList();
            SynchResult syncResult = new SynchResult();

            MallItemQueryResponse mqResponse = RequestUtility.PostGetJson<MallItemQueryResponse>(mqRequest);
            // The platform message is kept whatever the response code.
            syncResult.subErrorDesc = mqResponse.msg;
            // Only a non-zero platform code fails the whole call. A failing item adds an
            // "ErrorBill" row and the loop goes on.
            if (mqResponse.code == 0)
            {
                syncResult.IsSuccess = true;
                foreach (MallItemQueryItem mallItemQueryItem in mqResponse.datas)
                {
                    DBillData billData = new DBillData();
                    billData.BranchId = synchDownload.BranchId;
                    billData.objData = mallItemQueryItem;
                    // Both fields are set, so CreadeDownloadBill uses the object directly and logs
                    // its JSON.
                    billData.objJson = JsonConvert.SerializeObject(mallItemQueryItem);
                    SynchResult ret = this.CreadeDownloadBill(billData);
                    if (ret.IsSuccess)
                    {
                        DataTable dtSuccd = ret.GetData<DataTable>("BillData");
                        if (dtSuccd != null && dtSuccd.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dtSuccd.Rows)
                            {
                                dt.Rows.Add(new object[] { dr["yBillId"], dr["billType"], dr["billId"] });
                            }
                        }
                    }
                    else
                    {
                        dt.Rows.Add(new object[] { mallItemQueryItem.i_id, "ErrorBill", ret.errorDesc });
                    }
                }
                syncResult.AddDatas(new { has_next = mqResponse.has_next, BillData = dt });
            }
            else syncResult.IsSuccess = false;
            return syncResult;
        }

        /// <summary>
        /// Sends local goods to the platform. GoodsMain gives one row per goods, and GoodsSku rows
        /// are matched to it by GoodsId. Each goods is sent in batches of 50 SKUs, and its barcode
        /// mapping is then refreshed.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult ret = new SynchResult();
            bool hasFailed = false;
            DataTable dtGoodsMain = synchRequest.GetData<DataTable>("GoodsMain");
            DataTable dtGoodsSku = synchRequest.GetData<DataTable>("GoodsSku");
            // A missing or empty main table throws to the caller. It is not turned into a failed
            // result.
            if (dtGoodsMain == null || dtGoodsMain.Rows.Count == 0) throw new Exception("找不到货品信息");
            int priceTypeId = ECApiUtils.GetGyOptionIntByBranchId("成本价类型", synchRequest.BranchId);
            foreach (DataRow drm in dtGoodsMain.Rows)
            {
                long goodsId = ComradeSoft.Common.DataConverter.ToLong(drm["GoodsId"]);
                string goodsno = ComradeSoft.Common.DataConverter.ToString(drm["GoodsNo"]);
                string goodsname = ComradeSoft.Common.DataConverter.ToString(drm["GoodsName"]);
                decimal unitprice = ComradeSoft.Common.DataConverter.ToDecimal(drm["UnitPrice"]);
                string brandname = ComradeSoft.Common.DataConverter.ToString(drm["GYBrandName"]);
                string catname = ComradeSoft.Common.DataConverter.ToString(drm["GYCategoryName"]);
                string unit = ComradeSoft.Common.DataConverter.ToString(drm["Unit"]);//单位
                decimal costPrice = 0;
                // Cost price rule: -1 sums the branch's ErpGoodsCost parts, a positive value uses
                // that price type's UnitPrice or 0 when no row exists, and any other value leaves
                // 0.
                if (priceTypeId == -1)
                {//成本价格
                    ErpGoodsCost costItem = EntityHelper.GetEntityByWhere_NoLock<ErpGoodsCost>("WHERE GoodsId = @GoodsId AND BranchId = @BranchId", new { GoodsId = goodsId, BranchId = synchRequest.BranchId });
                    if (costItem != null)
                    {
                        // For example, ProcessingCost 5, MainCost 20, AccessoriesCost 3 and a null
                        // MaterialCost give 28.
                        costPrice = costItem.ProcessingCost;
                        costPrice += costItem.MainCost;
                        costPrice += costItem.AccessoriesCost;
                        if (costItem.MaterialCost.HasValue)
                        {
                            costPrice += costItem.MaterialCost.Value;
                        }
                    }
                }
                if (priceTypeId > 0)
                {
                    ErpGoodsPriceType goodsPTItem = EntityHelper.GetEntityByWhere_NoLock<ErpGoodsPriceType>("WHERE GoodsId = @GoodsId AND PriceId = @PriceId", new { GoodsId = goodsId, PriceId = priceTypeId });
                    if (goodsPTItem == null) costPrice = 0;
                    else costPrice = goodsPTItem.UnitPrice;
                }
                List<ItemSkuUploadItem> skuList = new List<ItemSkuUploadItem>();
                // The filter text is built from the numeric goodsId, so it is a plain equality on
                // that column.
                DataRow[] skuRows = dtGoodsSku.Select("GoodsId = " + goodsId.ToString());
                foreach (DataRow skuRow in skuRows)
                {
                    string SkuCode = ComradeSoft.Common.DataConverter.ToString(skuRow["Sku"], "");
                    string barcode = ComradeSoft.Common.DataConverter.ToString(skuRow["BarCode"], "");
                    string sColorCode = ComradeSoft.Common.DataConverter.ToString(skuRow["ColorCode"], "");
                    string sColorDesc = ComradeSoft.Common.DataConverter.ToString(skuRow["ColorDesc"], "");
                    string sSize = ComradeSoft.Common.DataConverter.ToString(skuRow["Size"], "");
                    string sSpecName = ComradeSoft.Common.DataConverter.ToString(skuRow["SpecName"], "");
                    //sku规格信息，目前只支持2维
                    ItemSkuUploadItem skuItem = new ItemSkuUploadItem();
                    skuItem.i_id = goodsno;
                    skuItem.sku_id = SkuCode;
                    skuItem.name = goodsname;
                    skuItem.short_name = goodsname;
                    skuItem.sku_code = barcode;
                    skuItem.s_price = unitprice;
                    skuItem.cost_price = costPrice;
                    skuItem.market_price = unitprice;
                    skuItem.brand = brandname;
                    skuItem.c_name = catname;
                    skuItem.unit = unit;
                    // The "color;size" format is the same one UpdateSkuInfo parses on download.
                    skuItem.properties_value = sColorDesc + ";" + sSize;
                    skuList.Add(skuItem);
                }
                // Sends the SKUs in slices of 50. For example, 120 SKUs go as 50, 50 and 20;
                // exactly 50 go in one request; 0 still sends one request with an empty list.
                while (true)
                {
                    ItemSkuUploadRequest skuRequest = new ItemSkuUploadRequest();
                    bool isLastBatch = true;
                    if (skuList.Count > 50)
                    {
                        skuRequest.items = skuList.Take(50).ToList();
                        skuList = skuList.Skip(50).ToList();
                        isLastBatch = false;
                    }
                    else
                    {
                        skuRequest.items = skuList;
                    }
                    skuRequest.BranchId = synchRequest.BranchId;
                    // Every batch carries the branch so the request utility can choose the
                    // branch's platform settings.
                    ApiResult skuResponse = RequestUtility.PostGetJson<ApiResult>(skuRequest);
                    // A failed product keeps the result failed, so later successful products do
                    // not hide it.
                    if (skuResponse.code == 0)
                    {
                        // A failed product keeps the result failed, so later successful products
                        // do not reset it.
                        if (!hasFailed)
                        {
                            ret.IsSuccess = true;
                            ret.errorDesc = "操作成功";
                        }
                    }
                    else
                    {
                        // A failure stops the remaining batches of this product only, and the loop
                        // moves on to the next goods. A later failure overwrites errorDesc, so the
                        // last failing goods number is the one reported.
                        hasFailed = true;
                        ret.IsSuccess = false;
                        ret.errorDesc = "货号：" + goodsno + "；异常" + skuResponse.msg;
                        break;
                    }
                    if (isLastBatch) break;
                }
                //更新系统条码库资料
                if (skuRows.Length > 0)
                {
                    // The mapping is refreshed even when this product's upload failed. The copied
                    // rows must carry the BarCode, GoodsNo, GoodsName and Sku columns that the SQL
                    // reads.
                    ReLoadGyBarCode(skuRows.CopyToDataTable(), synchRequest.BranchId);
                }
            }
            return ret;
        }

        /// <summary>
        /// Rebuilds the platform barcode tables from a set of SKU rows. First, every GYAPIBarCode
        /// row for the listed goods numbers is replaced, so SKUs no longer present drop out. Then
        /// View_GYAPIBarCode is cleared and rebuilt for all goods.
        /// </summary>
        private void ReLoadGyBarCode(DataTable dtGoodsSku, long BranchId)
        {
            new SQLHelper().TryOpen(sqlHelper =>
            {
                // The temporary table is created through this helper, so both statements that read
                // it run on the same helper inside TryOpen.
                string tempTableName = sqlHelper.DataTableToTempTable(dtGoodsSku);
                StringBuilder sb = new StringBuilder();
                sb.Length = 0;
                sb.AppendLine("DELETE A FROM GYAPIBarCode A WHERE EXISTS(SELECT 1 FROM " + tempTableName + " T WHERE A.GoodsSN = T.GoodsNo)");
                sb.AppendLine("INSERT INTO dbo.GYAPIBarCode( GYBarcode ,GYItem_code ,GYItem_name , GYSku_code ,GoodsSN ,BarCode ,UpdateTime ,BranchId ,item_sku_id,PlatformType)");
                sb.AppendLine("SELECT A.BarCode,A.GoodsNo,A.GoodsName,A.Sku,A.GoodsNo,A.BarCode,GETDATE(),@BranchId,NULL,'聚水潭'");
                sb.AppendLine("FROM " + tempTableName + " A");
                // Inserts one row per input row. The platform barcode and the ERP barcode are both
                // taken from BarCode, and the row is tagged with the branch and the platform name.
                sqlHelper.ExecuteNonQuery(sb.ToString(), new { BranchId = BranchId });
                //更新条码库同时返回源条码关系
                sb.Length = 0;
                // Rebuilt from the whole GYAPIBarCode table joined to ErpBarCode on BarCode. MAX
                // keeps one value per goods, size, spec, color, branch and platform group.
                sb.AppendLine("DELETE FROM View_GYAPIBarCode");
                sb.AppendLine("INSERT INTO View_GYAPIBarCode(GoodsId, SizeId, SpecId, ColorId, BranchId, GYItem_name, GYBarcode, GYSku_code, GYItem_code, BarCode, PlatformType)");
                sb.AppendLine("SELECT B.GoodsId, B.SizeId, B.SpecId, B.ColorId, A.BranchId, MAX(A.GYItem_name) AS GYItem_name, MAX(A.GYBarcode) AS GYBarcode");
                sb.AppendLine(", MAX(A.GYSku_code) AS GYSku_code, MAX(A.GYItem_code) AS GYItem_code, MAX(A.BarCode) AS BarCode, A.PlatformType");
                sb.AppendLine("FROM dbo.GYAPIBarCode AS A");
                sb.AppendLine("INNER JOIN dbo.ErpBarCode AS B ON A.BarCode = B.BarCode");
                sb.AppendLine("GROUP BY B.GoodsId, B.SizeId, B.SpecId, B.ColorId, A.BranchId, A.PlatformType");
                sqlHelper.ExecuteNonQuery(sb.ToString());
            });
        }
    }
}
