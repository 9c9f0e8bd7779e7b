/*
 * Downloads the inventory list for one branch and turns each item code not yet in ErpGoods into a
 * new goods record, with its brand, default colour, size, spec and barcode. The fetched rows are
 * loaded into a temp table on one SQLHelper connection that stays open. Rows whose cinvcode
 * already matches a GoodsNo are deleted first, so every later statement sees only new codes.
 * Brands and goods are inserted in one transaction, the new GoodsIds are read back, and then the
 * attribute rows and barcodes are added. A failure inside the try becomes IsSuccess false with the
 * exception text, and the connection is closed in every case.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.YonYou.Entities.Request;
using ECApi.YonYou.Entities.Response;
using ECApi.YonYou.Utilities;
using ComradeSoft.SqlClient;
using ComradeSoft.Common;

namespace ECApi.YonYou.Synch
{
    public class GoodsInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            SQLHelper _sql = new SQLHelper();
            SynchResult synchResult = new SynchResult();
            GetInventoryRequest getInventoryRequest = new GetInventoryRequest();
            getInventoryRequest.BranchId = synchDownload.BranchId;
            // The fetch happens before the try, so an exception thrown here leaves Download
            // instead of becoming a failed SynchResult.
            List<GetInventoryResponse> responseList = RequestUtility.JsonGetData<GetInventoryResponse>(getInventoryRequest);
            try
            {
                _sql.Open();
                // With auto-close off, the connection stays open between calls, and the temp table
                // named by resultTemp is used by statements further down, including those in
                // CreatBarCode.
                _sql.IsAutoClose = false;
                if (responseList != null && responseList.Count > 0)
                {
                    DataTable resultTable = EntityHelper.ConvertToDataTable(responseList);
                    // DataTableToTempTable copies the response rows into a new table and returns
                    // its name, which every later query inserts as text.
                    string resultTemp = _sql.DataTableToTempTable(resultTable);
                    StringBuilder masterSql = new StringBuilder();
                    // The delete below runs before the transaction starts, so it stays in effect
                    // even if the brand and goods inserts roll back.
                    DataTable dtGoods = new DataTable();
                    //存在就删除
                    _sql.ExecuteNonQuery(@"DELETE " + resultTemp + " WHERE  EXISTS (SELECT 1 FROM ErpGoods B WHERE cinvcode = B.GoodsNo)");
                    try
                    {
                        _sql.BeginTransaction();
                        masterSql.Length = 0;
                        // Adds one brand for each distinct non-empty cinvdefine1 that the branch
                        // lacks; the GROUP BY merges duplicates, so three items with the same
                        // brand text create a single ErpBaseGoodsBrand row.
                        masterSql.AppendLine("INSERT INTO ErpBaseGoodsBrand(BrandName,IsEnable,CreateTime,CreateUserId,CreateUserName,UpdateTime,UpdateUserId,UpdateUserName,BranchId)");
                        masterSql.AppendLine("(SELECT cinvdefine1,1,GETDATE(),0,'YouYou下载',GETDATE(),0,'YouYou下载','" + synchDownload.BranchId.ToString() + "' FROM " + resultTemp + " A ");
                        masterSql.AppendLine("WHERE NOT EXISTS (SELECT 1 FROM ErpBaseGoodsBrand B WHERE A.cinvdefine1 = B.BrandName AND B.BranchId = '" + synchDownload.BranchId.ToString() + "')");
                        masterSql.AppendLine("AND ISNULL(cinvdefine1,'') <> '' GROUP BY cinvdefine1)");
                        _sql.ExecuteNonQuery(masterSql.ToString());
                        // Every new goods row gets this branch's '默认' role category; if none is
                        // found, reading RoleCategoryId on the next statement throws and the
                        // transaction rolls back.
                        ErpBaseGoodsRoleCategory roleCategory = EntityHelper.GetEntityByWhere<ErpBaseGoodsRoleCategory>("WHERE RoleCategory = '默认' AND BranchId = '" + synchDownload.BranchId.ToString() + "'");
                        masterSql.Length = 0;
                        // One ErpGoods row per remaining response row, with fixed status, type and
                        // category 0; the brand is matched by name within the branch through a
                        // LEFT JOIN, so an item with no matching brand gets BrandId 0.
                        masterSql.AppendLine("INSERT INTO ErpGoods(GoodsNo,GoodsCode,GoodsName,Status,GoodsType,Unit,BrandId,BrandName,UnitPrice,CategoryId,CategoryName,RoleCategoryId,RoleCategory");
                        masterSql.AppendLine(", DiscountTypeId, DiscountTypeName, IsHasSku, CreateTime, CreateUserId, CreateUserName, UpdateTime, UpdateUserId, UpdateUserName)");
                        masterSql.AppendLine("(SELECT cinvcode,cInvAddCode,cInvName,'正常','实物',cComUnitName,ISNULL(B.BrandId,0),ISNULL(cinvdefine1,''),ISNULL(iInvSCost,0),0,'','" + roleCategory.RoleCategoryId.ToString() + "','" + (roleCategory.RoleCategory ?? "").Replace("'", "''") + "',0,'',0,GETDATE(),0,'YouYou下载',GETDATE(),0,'YouYou下载'");
                        masterSql.AppendLine("FROM " + resultTemp + " A");
                        masterSql.AppendLine("LEFT JOIN ErpBaseGoodsBrand B ON A.cinvdefine1 = B.BrandName AND B.BranchId = '" + synchDownload.BranchId.ToString() + "')");
                        _sql.ExecuteNonQuery(masterSql.ToString());

                        // This is read before the commit with the uncommitted-read helper, so it
                        // sees the goods this transaction just inserted; the GROUP BY gives one
                        // row per GoodsId.
                        dtGoods = _sql.ExecuteDataTableUnCommitted(@"SELECT GoodsId FROM " + resultTemp + @" A INNER JOIN ErpGoods B ON A.cinvcode = B.GoodsNo GROUP BY B.GoodsId");
                        _sql.CommitTransaction();
                    }
                    catch (Exception ex)
                    {
                        // Brand and goods inserts are undone together, and the rethrow lets the
                        // outer catch report the failure.
                        _sql.RollbackTransaction();
                        throw ex;
                    }
                    //默认颜色
                    ErpBaseGoodsColor goodsColor = EntityHelper.GetEntityByWhere<ErpBaseGoodsColor>(" WHERE ColorGroup = '默认' AND ColorCode = '0' AND BranchId = '" + synchDownload.BranchId.ToString() + "'");
                    if (goodsColor != null)
                    {
                        // Only GoodsId is taken from dtGoods; each new goods gets one colour row
                        // that copies the default colour's id, code, description and group.
                        List<ErpGoods> listGoods = EntityHelper.GetListByDataTable<ErpGoods>(dtGoods);
                        List<ErpGoodsColor> dataList = new List<ErpGoodsColor>();
                        foreach (ErpGoods goodsItem in listGoods)
                        {
                            ErpGoodsColor addItem = new ErpGoodsColor();
                            addItem.GoodsId = goodsItem.GoodsId;
                            addItem.ColorId = goodsColor.ColorId;
                            addItem.ColorCode = goodsColor.ColorCode;
                            addItem.ColorDesc = goodsColor.ColorDesc;
                            addItem.ColorGroup = goodsColor.ColorGroup;
                            addItem.IsEnable = true;
                            addItem.CreateTime = DateTime.Now;
                            addItem.CreateUserId = 0;
                            addItem.CreateUserName = "YouYou下载";
                            addItem.UpdateTime = DateTime.Now;
                            addItem.UpdateUserId = 0;
                            addItem.UpdateUserName = "YouYou下载";
                            dataList.Add(addItem);
                        }
                        EntityHelper.InsertByEntity(dataList);
                    }
                    //默认尺码
                    ErpBaseGoodsSize goodsSize = EntityHelper.GetEntityByWhere<ErpBaseGoodsSize>(" WHERE SizeClass = '默认' AND Size = '0' AND BranchId = '" + synchDownload.BranchId.ToString() + "'");
                    if (goodsSize != null)
                    {
                        List<ErpGoods> listGoods = EntityHelper.GetListByDataTable<ErpGoods>(dtGoods);
                        List<ErpGoodsSize> dataList = new List<ErpGoodsSize>();
                        foreach (ErpGoods goodsItem in listGoods)
                        {
                            ErpGoodsSize addItem = new ErpGoodsSize();
                            addItem.GoodsId = goodsItem.GoodsId;
                            addItem.SizeId = goodsSize.SizeId;
                            addItem.Size = goodsSize.Size;
                            addItem.SizeClass = goodsSize.SizeClass;
                            addItem.IsEnable = true;
                            addItem.CreateTime = DateTime.Now;
                            addItem.CreateUserId = 0;
                            addItem.CreateUserName = "YouYou下载";
                            addItem.UpdateTime = DateTime.Now;
                            addItem.UpdateUserId = 0;
                            addItem.UpdateUserName = "YouYou下载";
                            dataList.Add(addItem);
                        }
                        EntityHelper.InsertByEntity(dataList);
                    }
                    //默认规格
                    ErpBaseGoodsSpec goodsSpec = EntityHelper.GetEntityByWhere<ErpBaseGoodsSpec>("WHERE SpecName = '0' AND BranchId = '" + synchDownload.BranchId.ToString() + "'");
                    if (goodsSpec != null)
                    {
                        List<ErpGoods> listGoods = EntityHelper.GetListByDataTable<ErpGoods>(dtGoods);
                        List<ErpGoodsSpec> dataList = new List<ErpGoodsSpec>();
                        foreach (ErpGoods goodsItem in listGoods)
                        {
                            ErpGoodsSpec addItem = new ErpGoodsSpec();
                            addItem.GoodsId = goodsItem.GoodsId;
                            addItem.SpecId = goodsSpec.SpecId;
                            addItem.SpecName = goodsSpec.SpecName;
                            addItem.IsEnable = true;
                            addItem.CreateTime = DateTime.Now;
                            addItem.CreateUserId = 0;
                            addItem.CreateUserName = "YouYou下载";
                            addItem.UpdateTime = DateTime.Now;
                            addItem.UpdateUserId = 0;
                            addItem.UpdateUserName = "YouYou下载";
                            dataList.Add(addItem);
                        }
                        EntityHelper.InsertByEntity(dataList);
                    }

                    // Barcodes are built only when at least one new goods id was read back;
                    // CreatBarCode joins on the colour, size and spec rows added above, so it must
                    // run after them.
                    if ((dtGoods.Rows.Count > 0))
                        CreatBarCode(resultTemp, synchDownload.BranchId, _sql);

                    synchResult.IsSuccess = true;
                }
                else
                {
                    // A null or empty response counts as a parse failure and makes no database
                    // changes.
                    synchResult.IsSuccess = false;
                    synchResult.errorDesc = "数据解析失败";
                }
            }
            catch (Exception ex)
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = ex.ToString();
            }
            finally
            {
                // Closes the connection that stayed open because auto-close was turned off.
                _sql.Close();
            }
            return synchResult;
        }
       
        /// <summary>
        /// 创建条码
        /// </summary>
        private void CreatBarCode(string resultTemp, long branchId,SQLHelper sql)
        {
            StringBuilder sb = new StringBuilder();
            // GetTempTable only supplies a name; the SELECT INTO below creates the table under it.
            string skuTemp = sql.GetTempTable();
            sb.Length = 0;
            sb.AppendLine("SELECT G.GoodsId,G.GoodsNo,G.GoodsName,A.cInvdefine2,B.ColorId,C.SizeId,D.SpecId");
            sb.AppendLine("INTO " + skuTemp);
            sb.AppendLine("FROM " + resultTemp + " A");
            // The inner joins drop any goods that lacks one of the three default attribute rows,
            // so such goods get no barcode.
            sb.AppendLine("INNER JOIN ErpGoods G ON A.cInvCode = G.GoodsNo");
            sb.AppendLine("INNER JOIN ErpGoodsColor B ON G.GoodsId = B.GoodsId AND B.ColorGroup = '默认'");
            sb.AppendLine("INNER JOIN ErpGoodsSize C ON G.GoodsId = C.GoodsId AND C.SizeClass = '默认'");
            sb.AppendLine("INNER JOIN ErpGoodsSpec D ON G.GoodsId = D.GoodsId AND D.SpecName = '0'");
            sb.AppendLine("WHERE ISNULL(A.cInvdefine2,'') <> ''");
            sql.ExecuteNonQuery(sb.ToString());

            sb.Length = 0;
            sb.AppendLine("INSERT INTO ErpBarCode(BarCode,BranchId,GoodsId,ColorId,SizeId,SpecId,BarCodeNature");            
            sb.AppendLine(",CreateTime,CreateUserId,CreateUserName,UpdateTime,UpdateUserId,UpdateUserName)");
            sb.AppendLine("SELECT cInvdefine2,'" + branchId.ToString() + "',GoodsId,ColorId,SizeId,SpecId,'内部码',GETDATE(),0,'YouYou下载',GETDATE(),0,'YouYou下载'");
            sb.AppendLine("FROM " + skuTemp);
            sql.ExecuteNonQuery(sb.ToString());

            sb.Length = 0;

            // Mapping rows for these goods numbers are deleted before the insert, so a rerun
            // replaces them instead of adding more; cInvdefine2 fills the barcode, sku code and
            // BarCode columns alike, and item_sku_id is left NULL.
            sb.AppendLine("DELETE A FROM GYAPIBarCode A WHERE EXISTS(SELECT 1 FROM " + skuTemp + " B WHERE A.GoodsSN = B.GoodsNo)");
            sb.AppendLine("INSERT INTO GYAPIBarCode(GYBarcode,GYItem_code,GYItem_name,GYSku_code,GoodsSN,BarCode,UpdateTime,BranchId,item_sku_id,PlatformType)");
            sb.AppendLine("SELECT A.cInvdefine2,A.GoodsNo,A.GoodsName,A.cInvdefine2,A.GoodsNo,A.cInvdefine2,GETDATE(),'" + branchId.ToString() + "',NULL,'用友'");
            sb.AppendLine("FROM " + skuTemp + " A");
            sql.ExecuteNonQuery(sb.ToString());
        }

        /// <summary>
        /// Goods are only downloaded; Upload always throws.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            throw new NotSupportedException();
        }
    }
}
