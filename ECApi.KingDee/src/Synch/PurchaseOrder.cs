/*
 * Copies purchase orders from the Kingdee cloud ERP into local purchase records, keeping a
 * per-bill download log as the record of each bill's outcome. Download narrows the query to a
 * modify-date window, fetches FID and bill-number rows, and passes each row to CreatePurchase one
 * at a time. CreatePurchase skips bills whose log already shows success. Otherwise it fetches the
 * full order, stores the raw response in the log, and checks the supplier, goods, colors and sizes
 * against local tables. The first failed check is written to the log's ExceptionMsg and stops the
 * bill; if every check passes, one purchase holding grouped goods lines is inserted. Upload is not
 * supported.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.KingDee.Entities.Request;
using ECApi.KingDee.Utilities;
using Kingdee.BOS.WebApi.DataEntities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ECApi.KingDee.Synch
{
    public class PurchaseOrder : ISynch
    {
        #region 下载
        /// <summary>
        /// The result is created with IsSuccess true and never changed, so the caller always sees
        /// success; the outcome of each order is recorded only in the download log table by
        /// CreatePurchase.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            SynchResult result = new SynchResult();
            result.IsSuccess = true;
           
            // The date clauses below are appended with a leading AND onto whatever the caller put
            // in FilterString, so that value is expected to hold a condition for them to join.
            string FilterString = synchDownload.GetWhereItem_String("FilterString", "");
            string BeginTime = synchDownload.GetWhereItem_String("BeginTime", "");
            string EndTime = synchDownload.GetWhereItem_String("EndTime", "");
         
            //未指定时间时默认查询今天
            if (string.IsNullOrEmpty(BeginTime))
            {
                // With no bounds given, the window covers the current local day: BeginTime becomes
                // "yyyy-MM-dd 00:00:00" and EndTime becomes "yyyy-MM-dd 23:59:59" for today's
                // date.
                BeginTime = DateTime.Today.ToString("yyyy-MM-dd") + " 00:00:00";
            }

            if (string.IsNullOrEmpty(EndTime))
            {
                EndTime = DateTime.Today.ToString("yyyy-MM-dd") + " 23:59:59";
            }

            // Single quotes are doubled so a value stays inside its SQL literal, e.g. O'x becomes
            // O''x; both bounds are inclusive.
            FilterString += " AND FModifyDate >= '" + BeginTime.Replace("'", "''") + "'";
            FilterString += " AND FModifyDate <= '" + EndTime.Replace("'", "''") + "'";
          
            string formId = "PUR_PurchaseOrder";
            //查询采购订单列表
            QueryRequest requestModel = new QueryRequest(formId, new QueryParam()
            {
                FormId = formId,
                FieldKeys = "FID,FBillNo",
                FilterString = FilterString
            });
            // The branch goes with the request, and the same branch id is later used for numbering
            // and workflow lookup in CreatePurchase.
            requestModel.BranchId = synchDownload.BranchId;

            //获取采购订单列表，FID和FBillNo是请求的字段
            SynchResult returnResult= RequestUtility.PostGetJson(requestModel);
            //列顺序跟查询的字段的顺序一致
            List<List<object>> purchaseOrderRows = Newtonsoft.Json.JsonConvert.DeserializeObject<List<List<object>>>(returnResult.Datas);
            // A null or empty row list returns the unchanged success result without touching the
            // database.
            if (purchaseOrderRows == null || purchaseOrderRows.Count == 0)
            {
                return result;
            }

            for (int i = 0; i < purchaseOrderRows.Count; i++)
            {
                List<object> row = purchaseOrderRows[i];
                // Each row holds values in FieldKeys order, so index 0 is FID and index 1 is
                // FBillNo.
                string FID = DataConverter.ToString(row[0]);
                string FBillNo = DataConverter.ToString(row[1]);
                //创建采购单
                CreatePurchase(synchDownload.BranchId, FID, FBillNo);
            }
          
            return result;
        }
        #endregion

      

        #region 上传
        /// <summary>
        /// Only the download direction exists; any upload call throws NotSupportedException.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region 创建采购单
        /// <summary>
        /// Every log read and update below uses ModuleId "PurchaseOrder" plus the bill number as
        /// the key, so one log row tracks one Kingdee bill across repeated runs.
        /// </summary>
        private void CreatePurchase(long branchId, string FID, string FBillNo)
        {
            SQLHelper sqlHelper = new SQLHelper();
            StringBuilder strSql = new StringBuilder();

        
            GYAPIBillDownloadLog billDownloadLog = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>(
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                        new { ModuleId = "PurchaseOrder", ModuleCode = FBillNo });
            // Only a successful log ends early; a log left with IsSuccee false means the bill is
            // fetched and checked again on the next run.
            if (billDownloadLog != null && billDownloadLog.IsSuccee == true)
            {
                return;//如果已经创建
            }

            string formId = "PUR_PurchaseOrder";
            //查询采购订单详细
            ViewRequest requestModel = new ViewRequest(formId, new {FID=FID});
            requestModel.BranchId = branchId;
            //获取采购订单详细，提供了FID
            ECApi.Base.SynchResult returnResult = RequestUtility.PostGetJson(requestModel);
            //以下是从返回的数据转换成实体类，为了得到格式统一的请求数据
             Comradesoft.Cloud.KingDee.Models.Response.RspPurchaseOrder rsp = Newtonsoft.Json.JsonConvert.DeserializeObject<Comradesoft.Cloud.KingDee.Models.Response.RspPurchaseOrder>(returnResult.Datas);
             
             // The log row is inserted only on the first attempt, with the raw response and
             // IsSuccee false; later retries reuse that row and keep the first ModuleBody and
             // DownloadTime.
             if (billDownloadLog == null)
             {
                 billDownloadLog = new GYAPIBillDownloadLog();
                 billDownloadLog.ModuleId = "PurchaseOrder";
                 billDownloadLog.ModuleCode = FBillNo;
                 billDownloadLog.ModuleBody = returnResult.Datas;
                 billDownloadLog.DownloadTime = DateTime.Now;
                 billDownloadLog.PlatformType = EcPlatformType.金蝶星空云.ToString();
                 billDownloadLog.IsSuccee = false;
                 EntityHelper.InsertByEntity(billDownloadLog);
             }

             // A null response keeps the default message "返回数据为空."; a failed response uses the
             // first error message when the Errors list has any entries.
             if (rsp == null || !rsp.Result.ResponseStatus.IsSuccess)
             {
                 //查询不通过的错误信息传给ExceptionMsg这个字段
                 string errorMessage = "返回数据为空.";
                 if (rsp != null && rsp.Result.ResponseStatus.Errors != null && rsp.Result.ResponseStatus.Errors.Count > 0)
                 {
                     errorMessage = rsp.Result.ResponseStatus.Errors[0].Message;
                 }
                 EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, ExceptionMsg = errorMessage },
                            "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                            new { ModuleId = "PurchaseOrder", ModuleCode = FBillNo });
                 return;
             }
            
             // The duplicate check matches the local ManualNo against the Kingdee bill number.
             // This branch is also what marks the log as successful after a purchase was inserted
             // on an earlier run, because the final insert does not update the log.
             ErpPurchase erpPurchase = EntityHelper.GetEntityByWhere_NoLock<ErpPurchase>("WHERE ManualNo = @ManualNo",new {ManualNo=FBillNo});
             if (erpPurchase != null)
             {
                 EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpPurchase", BillSummary = "采购单", BillId = erpPurchase.PurchaseID, ExceptionMsg = "单据已生成" },
                            "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                            new { ModuleId = "PurchaseOrder", ModuleCode = FBillNo });
                 return;
             }

            
             Comradesoft.Cloud.KingDee.Models.Response.RspPurchaseOrderResultDetail rspResultDetail = rsp.Result.Result;

             // The supplier must already exist locally under the same code as the Kingdee supplier
             // number; a missing supplier is logged by its number.
             ErpSupply erpSupply = EntityHelper.GetEntityByWhere_NoLock<ErpSupply>("WHERE SupplyCode = @SupplyCode", new { SupplyCode = rspResultDetail.SupplierId.Number });
             if (erpSupply == null)
             {
                 //基本资料的信息需要判断是否存在，如果不存在就报错，然后日志保存不存在的原因
                 EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, ExceptionMsg = "["+rspResultDetail.SupplierId.Number+"],供应商不存在."},
                           "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                           new { ModuleId = "PurchaseOrder", ModuleCode = FBillNo });
                 return;
             }
           

             // A new local purchase number is taken for the branch before the goods are validated.
             string PurchaseID = SingletonUtils.GetInstance().GetNo("ErpPurchase", branchId);
             erpPurchase = new ErpPurchase();
             erpPurchase.PurchaseID = PurchaseID;//新生成的单号
             erpPurchase.SupplyId = erpSupply.SupplyId;
             erpPurchase.PurchaseDate = rspResultDetail.Date;//业务的时间
             erpPurchase.ManualNo = rspResultDetail.BillNo; //金蝶的单据编号
             erpPurchase.Remark = rspResultDetail.ChangeReason;//这是金蝶的表头里的备注字段
             erpPurchase.IsCompleted = false;
             erpPurchase.BranchId = branchId;
             // The header is stored with the end-node status "已审结" together with the workflow of
             // "采购单审核" for the branch.
             erpPurchase.CodingCode = "EndNode2";
             erpPurchase.CodingCodeText = "已审结";
             erpPurchase.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("采购单审核", branchId).WorkflowId;
             erpPurchase.CreateTime = DateTime.Now; 
             erpPurchase.CreateUserName = "金蝶下载";
             erpPurchase.UpdateTime = DateTime.Now;
             erpPurchase.UpdateUserName = "金蝶下载";

             strSql.Clear ();
             // The receiving warehouse is the first warehouse flagged IsDefault = '1'.
             strSql.AppendLine("SELECT TOP 1 WarehouseId FROM dbo.ErpWarehouse WITH(NOLOCK) WHERE IsDefault = '1'");
             object warehouseId = sqlHelper.ExecuteScalar(strSql.ToString());
             erpPurchase.ReceiptWareId = DataConverter.ToString(warehouseId);


             //获取明细里，不重复的货号
             List<string> goodsNoList = new List<string>();
             // The first pass checks every entry for auxiliary properties before any goods lookup.
             // It also gathers the distinct material numbers in order of first appearance, e.g.
             // entries A, B, A give the list [A, B].
             for (int i = 0; i < rspResultDetail.POOrderEntry.Count; i++)
             {
                 var entity = rspResultDetail.POOrderEntry[i];

                 if (entity.AuxPropId == null)
                 {
                     //说明没有用辅助属性
                     EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, ExceptionMsg = "[" + entity.MaterialId.Number + "],货品不存在色码辅助属性." },
                           "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                           new { ModuleId = "PurchaseOrder", ModuleCode = FBillNo });
                        return;
                 }

                 if (!goodsNoList.Contains(entity.MaterialId.Number))
                 {
                     goodsNoList.Add(entity.MaterialId.Number);
                 }
             }

             //遍历订单中所有的不重复的货品编号
             List<ErpPurchaseGoods> goodsEntityList = new List<ErpPurchaseGoods>();
             // number runs 1, 2, 3… across the goods lines and feeds GetBillGoodsId, so each line
             // id is derived from the purchase id and its position.
             int number = 1;
             foreach (string goodsNo in goodsNoList)
             {
                 ErpGoods editGoods = EntityHelper.GetEntityByWhere_NoLock<ErpGoods>("WHERE GoodsNo = @GoodsNo",new { GoodsNo =goodsNo});
                 if (editGoods == null)
                 {
                     EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, ExceptionMsg = "[" + goodsNo + "],货号不存在."},
                           "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                           new { ModuleId = "PurchaseOrder", ModuleCode = FBillNo });
                        return;
                 }
                 //获取符合货号的行
                 List<Comradesoft.Cloud.KingDee.Models.Response.POOrderEntry> matchEntryList = rspResultDetail.POOrderEntry.Where(entity => entity.MaterialId.Number == goodsNo).ToList();

                 ErpPurchaseGoods purchaseGoods = new ErpPurchaseGoods();
                 purchaseGoods.PurchaseGoodsID = ECApiUtils.GetBillGoodsId(PurchaseID, number);
                 purchaseGoods.PurchaseID = PurchaseID;
                 purchaseGoods.GoodsId = editGoods.GoodsId;
                 purchaseGoods.UnitPrice = editGoods.UnitPrice;//货品资料里的单价
                 // Price comes from the first matching entry only. Discount is Price / UnitPrice,
                 // e.g. 80 / 100 = 0.8, and is set to 0 when the catalogue unit price is 0 to
                 // avoid dividing by zero.
                 purchaseGoods.Price = matchEntryList[0].Price;
                 if (purchaseGoods.UnitPrice == 0)
                     purchaseGoods.Discount = 0;
                 else
                     purchaseGoods.Discount = purchaseGoods.Price / purchaseGoods.UnitPrice;
                 purchaseGoods.GoodsDetail = new List<ErpPurchaseGoodsDetail>();
                 //最终形成单个色码
                 foreach (var entry in matchEntryList)
                 {
                     // Quantities add up across the merged entries, e.g. entries with Qty 3 and 5
                     // give a line Quantity of 8 and two detail rows.
                     purchaseGoods.Quantity += entry.Qty;

                     int colorInt = 0; int sizeInt = 0;
                     // Each material's auxiliary properties are scanned by display name to find
                     // the ids of the color and size properties; an id that is not found stays 0.
                     foreach (var item in entry.MaterialId.MaterialAuxPty)
                     {
                         if (item.AuxPropertyId.Name[0].Value == "颜色")
                         {
                             colorInt = item.AuxPropertyId_Id;
                         }
                         if (item.AuxPropertyId.Name[0].Value == "尺码")
                         {
                             sizeInt = item.AuxPropertyId_Id;
                         }
                     }

                     // AuxPropId is keyed by "F" plus the property id, e.g. id 7 reads key "F7".
                     // Serializing the value and deserializing it again turns it into a
                     // PropertyObj so that FNumber can be read as the code.
                     Comradesoft.Cloud.KingDee.Models.Response.PropertyObj colorObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Comradesoft.Cloud.KingDee.Models.Response.PropertyObj>
                         (Newtonsoft.Json.JsonConvert.SerializeObject(entry.AuxPropId["F" + colorInt.ToString()]));
                     string colorCode = colorObj.FNumber;
                     Comradesoft.Cloud.KingDee.Models.Response.PropertyObj sizeObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Comradesoft.Cloud.KingDee.Models.Response.PropertyObj>
                         (Newtonsoft.Json.JsonConvert.SerializeObject(entry.AuxPropId["F" + sizeInt.ToString()]));
                     string sizeCode = sizeObj.FNumber;

                     ErpGoodsColor goodsColor = EntityHelper.GetEntityByWhere_NoLock<ErpGoodsColor>("WHERE GoodsId = @GoodsId AND ColorCode = @ColorCode",
                     new { GoodsId = editGoods.GoodsId, ColorCode = colorCode });
                     ErpGoodsSize goodsSize = EntityHelper.GetEntityByWhere_NoLock<ErpGoodsSize>("WHERE GoodsId = @GoodsId AND Size = @Size",
                     new { GoodsId = editGoods.GoodsId, Size = sizeCode });
                     // The spec is looked up by goods alone, so every detail of a goods line gets
                     // the same SpecId.
                     ErpGoodsSpec goodsSpec = EntityHelper.GetEntityByWhere_NoLock<ErpGoodsSpec>("WHERE GoodsId = @GoodsId",
                     new { GoodsId = editGoods.GoodsId });

                     // A missing color or size stops the whole bill: the lines built so far are
                     // discarded and nothing is inserted.
                     if (goodsColor == null)
                     {
                         EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, ExceptionMsg = "[" + colorCode + "],货品颜色编号不存在." },
                           "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                           new { ModuleId = "PurchaseOrder", ModuleCode = FBillNo });
                         return;
                     }
                     if (goodsSize == null)
                     {
                         EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, ExceptionMsg = "[" + sizeCode + "],货品尺码不存在." },
                           "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                           new { ModuleId = "PurchaseOrder", ModuleCode = FBillNo });
                         return;
                     }
                     purchaseGoods.GoodsDetail.Add(new ErpPurchaseGoodsDetail()
                     {
                         PurchaseGoodsID = purchaseGoods.PurchaseGoodsID,
                         ColorId = goodsColor.ColorId,
                         SizeId = goodsSize.SizeId,
                         SpecId = goodsSpec.SpecId,
                         Quantity = entry.Qty
                     });
                 }
                 number++;
                 goodsEntityList.Add(purchaseGoods);
             }

             // The header and its goods lines, each with its detail rows, are inserted together.
             // The log row keeps IsSuccee false until a later Download finds this purchase by
             // ManualNo and marks the log as successful.
             erpPurchase.Goods = goodsEntityList;
             EntityHelper.InsertByEntity(erpPurchase, true);
          
        }
        #endregion
    }
}
