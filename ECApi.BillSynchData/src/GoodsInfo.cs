/*
 * Serves goods data in three modes picked by dicWhere["Action"]: a paged goods list, a
 * single-goods lookup, and a default mode that exports main goods rows and their SKU rows for a
 * list of goods ids. The two lookups are gated by CheckApi and answer with a code, message and
 * result object; a failed check comes back as code -1 rather than an exception. Each mode does its
 * database work inside one SQLHelper.TryOpenUnCommitted callback, where the temp table it fills is
 * read by the later queries. The default mode and the single-goods lookup share LoadSku, which
 * builds each SKU code from per-branch options.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.BillSynchData
{
    public class GoodsInfo : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string action = string.Empty;
            // Without an Action entry, action stays empty and the default export branch runs; any
            // unrecognised Action also falls through to it.
            if (dicWhere != null && dicWhere.ContainsKey("Action"))
                action = dicWhere["Action"];

            if (action == "GetE3GoodsList") {
                return GetE3GoodsList(BillId, dicWhere);
            } else if (action == "GetE3GoodsInfo") {
                return GetE3GoodsInfo(BillId, dicWhere);
            } else {
                // BranchId defaults to 0 when absent and is used only by the attribute-column
                // helper and by LoadSku's option lookups.
                long BranchId = 0;
                string GoodsIds = "";
                string SynchPlatform = "";
                if (dicWhere != null && dicWhere.ContainsKey("BranchId"))
                    BranchId = DataConverter.ToLong(dicWhere["BranchId"], 0);
                if (dicWhere != null && dicWhere.ContainsKey("GoodsIds"))
                    GoodsIds = dicWhere["GoodsIds"];
                if (dicWhere != null && dicWhere.ContainsKey("SynchPlatform"))
                    SynchPlatform = dicWhere["SynchPlatform"];

                StringBuilder sbStr = new StringBuilder();
                DataTable dtMainData = new DataTable();
                DataTable dtSkuData = new DataTable();

                SQLHelper.TryOpenUnCommitted(delegate(SQLHelper sqlHelper)
                {
                    // GoodsIds is turned into a temp table; both the main query and LoadSku filter
                    // on its Id column through EXISTS.
                    string TbIds = sqlHelper.CreateTmpTableByString(GoodsIds);
                    // For this one platform name, only the plain goods columns are read: there are
                    // no mapped brand, category or supplier codes and no SKU query, so GoodsSku
                    // comes back as the empty table created above.
                    if (SynchPlatform == "悦舍WMS")
                    {
                        sbStr.Length = 0;
                        sbStr.AppendLine("SELECT A.GoodsId,A.GoodsNo,A.GoodsName,A.GoodsCode,A.UnitPrice,A.GoodsRemark,A.IsHasSku");
                        sbStr.AppendLine("FROM dbo.ErpGoods A");
                        sbStr.AppendLine("WHERE A.IsOnlineGoods = 1");
                        sbStr.AppendLine("  AND EXISTS(SELECT 1 FROM " + TbIds + " T WHERE A.GoodsId = T.Id)");
                        dtMainData = sqlHelper.ExecuteDataTable(sbStr.ToString());
                    }
                    else
                    {
                        sbStr.Length = 0;
                        sbStr.AppendLine("SELECT A.GoodsId,A.GoodsNo,A.GoodsName,A.GoodsCode,A.UnitPrice,A.GoodsRemark,A.IsHasSku,A.Unit");
                        sbStr.AppendLine(",B.GYBrandId,B.GYBrandName,C.GYCategoryId,C.GYCategoryName,D.TimeCategoryCode AS YearCode,A.TimeCategoryName AS YearName");
                        sbStr.AppendLine(",S.GYCode GYSupplyCode");
                        // The helper receives the A. alias of the goods table; when it returns a
                        // blank string, no extra columns are appended.
                        string strSQLSub = GoodsInfoHelper.GetStrGoodsItemAsAttrName("A.", BranchId);
                        if (!string.IsNullOrWhiteSpace(strSQLSub))
                            sbStr.AppendLine("," + strSQLSub);
                        sbStr.AppendLine("FROM dbo.ErpGoods A");
                        sbStr.AppendLine("LEFT JOIN dbo.GYAPIBrand B ON B.BrandId = A.BrandId");
                        // The platform filters go into the ON clauses, so goods with no brand,
                        // category or supplier mapping for the platform are kept, with NULL codes.
                        if (!string.IsNullOrWhiteSpace(SynchPlatform))
                            sbStr.AppendLine(" AND B.PlatformType = @PlatformType");
                        sbStr.AppendLine("LEFT JOIN dbo.GYAPICategory C ON C.CategoryId = A.CategoryId");
                        if (!string.IsNullOrWhiteSpace(SynchPlatform))
                            sbStr.AppendLine(" AND C.PlatformType = @PlatformType");
                        sbStr.AppendLine("LEFT JOIN dbo.GYAPISupply S ON S.SupplyId = A.SupplyId");
                        if (!string.IsNullOrWhiteSpace(SynchPlatform))
                            sbStr.AppendLine(" AND S.PlatformType = @PlatformType");
                        // YearCode comes from the category linked by TimeCategoryId1, while
                        // YearName is read directly from the goods row.
                        sbStr.AppendLine("LEFT JOIN dbo.ErpBaseGoodsTimeCategory D ON D.TimeCategoryId = A.TimeCategoryId1");
                        sbStr.AppendLine("WHERE A.IsOnlineGoods = 1");
                        sbStr.AppendLine("  AND EXISTS(SELECT 1 FROM " + TbIds + " T WHERE A.GoodsId = T.Id)");
                        SqlParameterList sqlPara = new SqlParameterList();
                        if (!string.IsNullOrWhiteSpace(SynchPlatform))
                            sqlPara.Add("PlatformType", SynchPlatform);
                        dtMainData = sqlHelper.ExecuteDataTableUnCommitted(sbStr.ToString(), sqlPara);

                        dtSkuData = LoadSku(TbIds, sqlHelper, BranchId);
                        // If no SKU rows come back at all, every main row is cleared as well. When
                        // some SKUs exist, goods without SKU rows of their own are still kept.
                        if (dtSkuData == null || dtSkuData.Rows.Count == 0)
                        {
                            if (dtMainData != null)
                                dtMainData.Clear();
                        }
                    }
                });

                return new SynchData(BillId, new { GoodsMain = dtMainData, GoodsSku = dtSkuData });
            }
        }

        /// <summary>
        /// Returns one row per enabled color, size and spec combination of each online goods whose
        /// id is in TbIds, with a Sku column computed from a branch option expression. Goods with
        /// IsHasSku 1 use the SKU option and goods with 0 use the no-SKU option, which falls back
        /// to the SKU option and then to BC.BarCode. Goods missing a color, size, spec or base-size
        /// row produce no rows, because those joins are inner.
        /// </summary>
        private DataTable LoadSku(string TbIds, SQLHelper sqlHelper, long BranchId)
        {
            string SkuAttrSQL = ECApiUtils.GetGyOptionByBranchId("SKU信息", BranchId);
            string NoSkuAttrSQL = ECApiUtils.GetGyOptionByBranchId("NoSKU信息", BranchId);
            // When this flag is true, a size or size code of '0' becomes an empty string in the
            // SKU expression; it affects only the size tokens.
            bool ignoreSized0 = ECApiUtils.GetGyOptionBoolByBranchId("尺码为0是否忽略", BranchId);
            if (string.IsNullOrWhiteSpace(SkuAttrSQL))
                SkuAttrSQL = "BC.BarCode";
            if (string.IsNullOrWhiteSpace(NoSkuAttrSQL))
                NoSkuAttrSQL = SkuAttrSQL;
            // The option text uses Chinese tokens for goods number, color description, color, size
            // code, size and spec, and each is swapped for a trimmed column expression. The
            // color-description token contains the color token, and the size-code token contains
            // the size token, so the longer one must be replaced first; swapping either pair would
            // leave a stray suffix in the SQL.
            SkuAttrSQL = SkuAttrSQL.Replace("货号", "RTRIM(A.GoodsNo)");
            SkuAttrSQL = SkuAttrSQL.Replace("颜色说明", "RTRIM(B.ColorDesc)");
            SkuAttrSQL = SkuAttrSQL.Replace("颜色", "RTRIM(B.ColorCode)");
            // Example with the flag on: a size stored as '0' contributes '' to the SKU. An option
            // that joins goods number, color and size therefore yields only goods number plus
            // color for that row.
            if (ignoreSized0)
            {
                SkuAttrSQL = SkuAttrSQL.Replace("尺码编码", "ISNULL(CASE WHEN E.SizeCode = '0' THEN '' ELSE RTRIM(E.SizeCode) END,'')");
                SkuAttrSQL = SkuAttrSQL.Replace("尺码", "CASE WHEN C.Size = '0' THEN '' ELSE RTRIM(C.Size) END");
            }
            else
            {
                SkuAttrSQL = SkuAttrSQL.Replace("尺码编码", "ISNULL(RTRIM(E.SizeCode),'')");
                SkuAttrSQL = SkuAttrSQL.Replace("尺码", "RTRIM(C.Size)");
            }
            SkuAttrSQL = SkuAttrSQL.Replace("规格", "RTRIM(D.SpecName)");
            // The no-SKU expression goes through the same replacements in the same order; if it
            // fell back to the raw SKU option text above, it ends up as an identical expression.
            NoSkuAttrSQL = NoSkuAttrSQL.Replace("货号", "RTRIM(A.GoodsNo)");
            NoSkuAttrSQL = NoSkuAttrSQL.Replace("颜色说明", "RTRIM(B.ColorDesc)");
            NoSkuAttrSQL = NoSkuAttrSQL.Replace("颜色", "RTRIM(B.ColorCode)");
            if (ignoreSized0)
            {
                NoSkuAttrSQL = NoSkuAttrSQL.Replace("尺码编码", "ISNULL(CASE WHEN E.SizeCode = '0' THEN '' ELSE RTRIM(E.SizeCode) END,'')");
                NoSkuAttrSQL = NoSkuAttrSQL.Replace("尺码", "CASE WHEN C.Size = '0' THEN '' ELSE RTRIM(C.Size) END");
            }
            else
            {
                NoSkuAttrSQL = NoSkuAttrSQL.Replace("尺码编码", "ISNULL(RTRIM(E.SizeCode),'')");
                NoSkuAttrSQL = NoSkuAttrSQL.Replace("尺码", "RTRIM(C.Size)");
            }
            NoSkuAttrSQL = NoSkuAttrSQL.Replace("规格", "RTRIM(D.SpecName)");

            StringBuilder sbStr = new StringBuilder();
            sbStr.Length = 0;
            sbStr.AppendLine("SELECT A.GoodsId,A.GoodsNo,A.GoodsName,B.ColorId,B.ColorCode,B.ColorDesc,C.SizeId,C.Size,E.SizeCode,D.SpecId,D.SpecName");
            // The expanded option text is inserted as raw SQL, so it must be a valid expression
            // over the aliases A to E and BC.
            sbStr.AppendLine("," + SkuAttrSQL + " AS Sku,BC.BarCode,BC.GbBarCode,BC.WbBarCode");
            // INTO on the first SELECT makes SQL Server create #GoodsSkuData from the whole UNION
            // ALL, so both the SKU and no-SKU halves land in it.
            sbStr.AppendLine("INTO #GoodsSkuData");
            sbStr.AppendLine("FROM dbo.ErpGoods A");
            sbStr.AppendLine("JOIN dbo.ErpGoodsColor B ON A.GoodsId=B.GoodsId");
            sbStr.AppendLine("JOIN dbo.ErpGoodsSize C ON A.GoodsId=C.GoodsId");
            sbStr.AppendLine("JOIN dbo.ErpGoodsSpec D ON A.GoodsId=D.GoodsId");
            sbStr.AppendLine("JOIN dbo.ErpBaseGoodsSize E ON C.SizeId=E.SizeId");
            sbStr.AppendLine("LEFT JOIN vErpBarCodeGb BC ON A.GoodsId = BC.GoodsId AND B.ColorId = BC.ColorId AND C.SizeId = BC.SizeId AND D.SpecId = BC.SpecId");
            // ISNULL(...,0)=1 drops colors, sizes and specs whose IsEnable is 0 or NULL.
            sbStr.AppendLine("WHERE ISNULL(B.IsEnable,0)=1 AND ISNULL(C.IsEnable,0)=1 AND ISNULL(D.IsEnable,0)=1");
            sbStr.AppendLine("  AND A.IsOnlineGoods = 1 AND A.IsHasSku = 1");
            sbStr.AppendLine("  AND EXISTS(SELECT 1 FROM " + TbIds + " T WHERE A.GoodsId = T.Id)");
            sbStr.AppendLine("UNION ALL");
            sbStr.AppendLine("SELECT A.GoodsId,A.GoodsNo,A.GoodsName,B.ColorId,B.ColorCode,B.ColorDesc,C.SizeId,C.Size,E.SizeCode,D.SpecId,D.SpecName");
            sbStr.AppendLine("," + NoSkuAttrSQL + " AS Sku,BC.BarCode,BC.GbBarCode,BC.WbBarCode");
            sbStr.AppendLine("FROM dbo.ErpGoods A");
            sbStr.AppendLine("JOIN dbo.ErpGoodsColor B ON A.GoodsId=B.GoodsId");
            sbStr.AppendLine("JOIN dbo.ErpGoodsSize C ON A.GoodsId=C.GoodsId");
            sbStr.AppendLine("JOIN dbo.ErpGoodsSpec D ON A.GoodsId=D.GoodsId");
            sbStr.AppendLine("JOIN dbo.ErpBaseGoodsSize E ON C.SizeId=E.SizeId");
            sbStr.AppendLine("LEFT JOIN vErpBarCodeGb BC ON A.GoodsId = BC.GoodsId AND B.ColorId = BC.ColorId AND C.SizeId = BC.SizeId AND D.SpecId = BC.SpecId");
            sbStr.AppendLine("WHERE ISNULL(B.IsEnable,0)=1 AND ISNULL(C.IsEnable,0)=1 AND ISNULL(D.IsEnable,0)=1");
            sbStr.AppendLine("  AND A.IsOnlineGoods = 1 AND A.IsHasSku = 0");
            sbStr.AppendLine("  AND EXISTS(SELECT 1 FROM " + TbIds + " T WHERE A.GoodsId = T.Id)");
            // Only an empty-string BarCode is replaced with GbBarCode; a NULL BarCode from an
            // unmatched left join stays NULL.
            sbStr.AppendLine("UPDATE #GoodsSkuData SET BarCode = GbBarCode WHERE BarCode = ''");
            sbStr.AppendLine("SELECT * FROM #GoodsSkuData");
            return sqlHelper.ExecuteDataTable(sbStr.ToString());
        }

        /// <summary>
        /// Compares api_name, api_key and api_token from dicWhere with fixed values, in that order,
        /// and throws on the first mismatch; a missing entry counts as an empty string and fails.
        /// Both lookup actions return the exception message to the caller.
        /// </summary>
        private void CheckApi(Dictionary<string,string> dicWhere) {
            string api_name = "";
            string api_key = "";
            string api_token = "";
            if (dicWhere != null && dicWhere.ContainsKey("api_name"))
                api_name = dicWhere["api_name"];
            if (dicWhere != null && dicWhere.ContainsKey("api_key"))
                api_key = dicWhere["api_key"];
            if (dicWhere != null && dicWhere.ContainsKey("api_token"))
                api_token = dicWhere["api_token"];
            if (api_name != "e3api") {
                throw new Exception("API 用户名非法");
            }

            if (api_key != "YOUR_API_KEY") {
                throw new Exception("API KEY非法");
            }

            if (api_token != "YOUR_API_TOKEN") {
                throw new Exception("API 密匙非法");
            }
        }

        /// <summary>
        /// Returns one page of online goods, 50 per page, ordered by GoodsNo ascending and
        /// optionally narrowed to goods numbers containing goods_sn; page defaults to 1 when
        /// absent. UnitPrice fills both market_price and trade_price, and is_on_sale is always 1.
        /// </summary>
        private SynchData GetE3GoodsList(string BillId, Dictionary<string, string> dicWhere) {
            try
            {
                CheckApi(dicWhere);
            }
            catch (Exception er) {
                return new SynchData(BillId, new {
                    code = "-1",
                    message = er.Message,
                    result = ""
                });
            }

            int page = 1;
            string goods_sn = "";
            if (dicWhere != null && dicWhere.ContainsKey("page"))
                page = DataConverter.ToInt(dicWhere["page"]);
            if (dicWhere != null && dicWhere.ContainsKey("goods_sn"))
                goods_sn = dicWhere["goods_sn"];

            int pages = 0;
            int page_size = 50;
            int total = 0;
            List<Object> page_items = new List<Object>();

            StringBuilder sbSql = new StringBuilder();
            DataTable dtData = new DataTable();
            SQLHelper.TryOpenUnCommitted(delegate(SQLHelper sqlHelper)
            {
                // The temp table is filled with every online goods and then pruned, so total and
                // pages reflect only the rows left after the goods_sn filter.
                string TbIds = sqlHelper.GetTempTable();

                sbSql.Clear();
                sbSql.AppendLine("SELECT A.GoodsId,A.GoodsNo,A.GoodsName,A.CategoryId,A.UnitPrice");
                sbSql.AppendLine("INTO " + TbIds);
                sbSql.AppendLine("FROM dbo.ErpGoods A");
                sbSql.AppendLine("WHERE A.IsOnlineGoods = 1");

                sqlHelper.ExecuteNonQuery(sbSql.ToString());

                // where
                if (!string.IsNullOrEmpty(goods_sn)) {
                    sbSql.Clear();
                    sbSql.AppendLine("DELETE FROM " + TbIds);
                    // Rows with a NULL GoodsNo are deleted explicitly, because NOT LIKE on NULL is
                    // not true and would not remove them.
                    sbSql.AppendLine("WHERE GoodsNo IS NULL OR GoodsNo NOT LIKE '%' + @GoodsSn + '%'");
                    SqlParameterList sqlPara = new SqlParameterList();
                    // The value is escaped so that %, _ or [ typed by the caller match literally
                    // inside the surrounding % wildcards.
                    sqlPara.Add("GoodsSn", EscapeLikePattern(goods_sn));
                    sqlHelper.ExecuteDataTableUnCommitted(sbSql.ToString(), sqlPara);
                }
                // GetPageTableList sets total through ref, and the pages count below is derived
                // from that value.
                dtData = sqlHelper.GetPageTableList(TbIds, "GoodsNo", "ASC", page_size, page, ref total);
                foreach(DataRow dr in dtData.Rows) {
                    page_items.Add(new {
                        goods_sn = DataConverter.ToString(dr["GoodsNo"]),
                        goods_name = DataConverter.ToString(dr["GoodsName"]),
                        cat_id = DataConverter.ToLong(dr["CategoryId"],0),
                        market_price = DataConverter.ToDecimal(dr["UnitPrice"]),
                        trade_price = DataConverter.ToDecimal(dr["UnitPrice"]),
                        is_on_sale = 1,
                        remark = string.Empty
                    });
                }

                // Ceiling division: total 101 with page_size 50 gives (101+49)/50 = 3 pages, total
                // 100 gives 2, and total 0 gives 0.
                pages = (total + page_size - 1) / page_size;
            });
            return new SynchData(BillId, new
            {
                code = "0",
                message = "success",
                result = new { 
                    page_info = new { 
                        page = page,
                        pages = pages,
                        page_size = page_size,
                        total = total
                    },
                    page_items = page_items
                }
            });
        }

        /// <summary>
        /// Wraps [, % and _ in brackets so that SQL Server LIKE treats them as literals; for
        /// example, "a_b%" becomes "a[_]b[%]". The [ replacement runs first, because run later it
        /// would also rewrite the brackets added for % and _.
        /// </summary>
        private static string EscapeLikePattern(string value)
        {
            return value.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        /// <summary>
        /// Looks up one goods by exact GoodsNo from dicWhere["sn"] and returns its details with one
        /// sku_item per LoadSku row. It returns code -1 for a failed credential check, -101 when sn
        /// is missing or empty, -102 when no goods is found, and 0 on success.
        /// </summary>
        private SynchData GetE3GoodsInfo(string BillId, Dictionary<string, string> dicWhere) {
            try
            {
                CheckApi(dicWhere);
            }
            catch (Exception er)
            {
                return new SynchData(BillId, new
                {
                    code = "-1",
                    message = er.Message,
                    result = ""
                });
            }
            string sn = "";
            if (dicWhere != null && dicWhere.ContainsKey("sn"))
                sn = dicWhere["sn"];
            if (string.IsNullOrEmpty(sn)) {
                return new SynchData(BillId, new
                {
                    code = "-101",
                    message = "需要参数 sn",
                    result = ""
                });
            }
            StringBuilder sbSql = new StringBuilder();
            DataTable dtGoods = new DataTable();
            DataTable dtBarCodeData =  new DataTable();
            
            long goodsId = 0;
            string goodsNo = string.Empty;
            string goodsName = string.Empty;
            long categoryId = 0;
            decimal salesPrice = 0;
            string goodsRemark = string.Empty;
            List<Object> sku_item = new List<Object>();
            SQLHelper.TryOpenUnCommitted(delegate(SQLHelper sqlHelper)
            {
                sbSql.Clear();
                sbSql.AppendLine("SELECT A.*");
                sbSql.AppendLine("FROM dbo.ErpGoods A");
                sbSql.AppendLine("WHERE A.GoodsNo = @GoodsNo");
                SqlParameterList sqlPara = new SqlParameterList();
                sqlPara.Add("GoodsNo", sn);
                // Only the first row is used if several goods share the GoodsNo. This query has no
                // IsOnlineGoods filter but LoadSku does, so a goods that is not online returns its
                // details with an empty sku_item list.
                dtGoods = sqlHelper.ExecuteDataTableUnCommitted(sbSql.ToString(), sqlPara);
                if (dtGoods != null && dtGoods.Rows.Count != 0)
                {
                    goodsId = DataConverter.ToLong(dtGoods.Rows[0]["GoodsId"], 0);
                    goodsNo = DataConverter.ToString(dtGoods.Rows[0]["GoodsNo"]);
                    goodsName = DataConverter.ToString(dtGoods.Rows[0]["GoodsName"]);
                    categoryId = DataConverter.ToLong(dtGoods.Rows[0]["CategoryId"], 0);
                    salesPrice = DataConverter.ToDecimal(dtGoods.Rows[0]["UnitPrice"]);
                    goodsRemark = DataConverter.ToString(dtGoods.Rows[0]["GoodsRemark"]);

                    string TbIds = sqlHelper.GetTempTable();
                    sbSql.Clear();
                    // The single id is written into a fresh temp table as an Id column, so LoadSku
                    // can filter on it exactly as it does for the export list.
                    sbSql.AppendLine("SELECT '" + goodsId.ToString() + "' AS Id");
                    sbSql.AppendLine("INTO " + TbIds);
                    sqlHelper.ExecuteNonQuery(sbSql.ToString());

                    // Branch 0 is passed, so the SKU options are read for branch id 0; this action
                    // takes no branch from the caller.
                    dtBarCodeData = LoadSku(TbIds, sqlHelper,0);
                    foreach (DataRow dr in dtBarCodeData.Rows)
                    {
                        // item_no and item_name both carry SpecName, and stock is always 0.
                        sku_item.Add(new { 
                            barcode = DataConverter.ToString(dr["BarCode"]),
                            sku = DataConverter.ToString(dr["Sku"]),
                            item_id = goodsNo,
                            item_no = DataConverter.ToString(dr["SpecName"]),
                            item_name = DataConverter.ToString(dr["SpecName"]),
                            stock = 0,
                            sales_price = salesPrice
                        });
                    }
                }
            });
            // goodsId stays 0 when no row matched, and also when the found row's GoodsId converts
            // to 0; in both cases -102 is returned.
            if (goodsId == 0)
            {
                return new SynchData(BillId, new
                {
                    code = "-102",
                    message = "无记录",
                    result = ""
                });
            }

            return new SynchData(BillId, new
            {
                code = "0",
                message = "success",
                result = new
                {
                    goods_info = new
                    {
                        item_id = goodsNo,
                        sn = goodsNo,
                        goods_name = goodsName,
                        cat_id = categoryId,
                        market_price = salesPrice,
                        trade_price = salesPrice,
                        remark= goodsRemark,
                        is_on_sale= 1,
                        images = string.Empty                       
                    },
                    sku_item = sku_item,
                }
            });
        }
    }
}
