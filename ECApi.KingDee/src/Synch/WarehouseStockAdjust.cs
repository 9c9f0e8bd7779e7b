/*
 * Pushes one stock adjustment to the ERP as up to two documents: goods lines with positive
 * quantity become a miscellaneous receipt, and lines with negative quantity become a miscellaneous
 * issue with the sign flipped. Upload reads the branch's stock organization and department
 * options, loads the adjustment and its warehouse, then for each direction counts qualifying
 * lines, builds the request from joined goods, color, size and spec rows, and posts a Save. If any
 * save reports errors, whichever document did save is deleted again; otherwise each saved document
 * is submitted and then audited.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using Comradesoft.Cloud.KingDee.Models.Request;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.KingDee.Entities.Request;
using ECApi.KingDee.Utilities;
using Kingdee.BOS.WebApi.DataEntities;
using Newtonsoft.Json;

namespace ECApi.KingDee.Synch {
    public class WarehouseStockAdjust : ISynch {
        /// <summary>
        /// Downloading adjustments is not supported; any call throws NotImplementedException.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload) {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The result starts out successful and only a missing option or an ERP error message turns
        /// it off. One SQLHelper and one StringBuilder serve every query, so sb is cleared before
        /// each new statement.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest) {
            SynchResult result = new SynchResult();
            result.IsSuccess = true;
            result.errorDesc = string.Empty;

            SQLHelper sqlHelper = new SQLHelper();
            StringBuilder sb = new StringBuilder();

            // Both options are read per branch before anything is loaded; an empty value for
            // either stops the upload with a message and makes no ERP call.
            string stockOrgCode = ECApiUtils.GetGyOptionByBranchId("库存组织", synchRequest.BranchId);
            string deptCode = ECApiUtils.GetGyOptionByBranchId("部门", synchRequest.BranchId);
            if (string.IsNullOrEmpty(stockOrgCode)) {
                result.IsSuccess = false;
                result.errorDesc = "库存组织不能为空,请到API参数设置";
                return result;
            }
            if (string.IsNullOrEmpty(deptCode)) {
                result.IsSuccess = false;
                result.errorDesc = "部门不能为空,请到API参数设置";
                return result;
            }

            // The adjustment is looked up by the request's BillId and its warehouse by the
            // adjustment's WarehouseId; the warehouse code becomes the stock location on every
            // line of both documents.
            ErpStockAdjust stockAdjust = EntityHelper.GetEntityByWhere_NoLock<ErpStockAdjust>("WHERE StockAdjustID = @StockAdjustID", new { StockAdjustID = synchRequest.BillId });
            ErpWarehouse warehouse = EntityHelper.GetEntityByWhere_NoLock<ErpWarehouse>("WHERE WarehouseId = @WarehouseId", new { WarehouseId = stockAdjust.WarehouseId });
            // Single quotes are doubled so the id stays one string literal when spliced into the
            // SQL text below; a null id becomes an empty string.
            string stockAdjustIdSql = (stockAdjust.StockAdjustID ?? string.Empty).Replace("'", "''");

            // receiptNo and issueNo hold the numbers of saved documents for the later delete or
            // submit and audit step; errorDescs gathers every ERP error message from both saves,
            // and whether it is empty alone decides the outcome.
            string receiptNo = string.Empty;
            string issueNo = string.Empty;
            StringBuilder errorDescs = new StringBuilder();
            List<string> codes = new List<string>();
            sb.Clear();
            // Counts goods lines with a positive quantity; a line whose Quantity is zero is
            // counted neither here nor in the issue check, so it goes to no document.
            sb.AppendLine("SELECT COUNT(1) FROM dbo.ErpStockAdjustGoods WITH(NOLOCK) WHERE StockAdjustID = '" + stockAdjustIdSql + "' AND Quantity > 0");
            int qty = DataConverter.ToInt(sqlHelper.ExecuteScalar(sb.ToString()));
            // Receipt header: bill type, organization, date as yyyy-MM-dd, the adjustment's remark
            // and id, and the department; lines are appended below.
            if (qty != 0) {
                ReqMisCellaneous req = new ReqMisCellaneous();
                req.FBillTypeID = new FNumberObj { FNumber = "QTRKD01_SYS" };
                req.FStockOrgId = new FNumberObj { FNumber = stockOrgCode };
                req.FDate = stockAdjust.AdjustDate.ToString("yyyy-MM-dd");
                req.FStockDirect = "GENERAL";
                req.FNote = stockAdjust.Remark;
                req.FEntity = new List<FEntity> { };
                req.F_ZXJ_CHECKBOX = true;
                req.F_ZXJ_TEXT = stockAdjust.StockAdjustID;
                req.FDEPTID = new FNumberObj { FNumber = deptCode };
                sb.Clear();
                // Expands each positive goods line into its color, size and spec detail rows; the
                // inner joins drop any detail whose color, size or spec has no matching record for
                // that goods.
                sb.AppendLine("SELECT A.GoodsId,G.GoodsNo,A.UnitPrice,G.Unit");
                sb.AppendLine(",B.ColorId,GC.ColorCode");
                sb.AppendLine(",B.SizeId,GS.Size");
                sb.AppendLine(",B.SpecId,GSP.SpecName");
                sb.AppendLine(",B.Quantity");
                sb.AppendLine("FROM dbo.ErpStockAdjustGoods A WITH(NOLOCK)");
                sb.AppendLine("INNER JOIN dbo.ErpStockAdjustGoodsDetail B WITH(NOLOCK) ON B.StockAdjustGoodsID = A.StockAdjustGoodsID");
                sb.AppendLine("INNER JOIN dbo.ErpGoods G WITH(NOLOCK) ON G.GoodsId = A.GoodsId");
                sb.AppendLine("INNER JOIN dbo.ErpGoodsColor GC WITH(NOLOCK) ON GC.GoodsId = A.GoodsId AND GC.ColorId = B.ColorId");
                sb.AppendLine("INNER JOIN dbo.ErpGoodsSize GS WITH(NOLOCK) ON GS.GoodsId = A.GoodsId AND GS.SizeId = B.SizeId");
                sb.AppendLine("INNER JOIN dbo.ErpGoodsSpec GSP WITH(NOLOCK) ON GSP.GoodsId = A.GoodsId AND GSP.SpecId = B.SpecId");
                sb.AppendLine("WHERE A.StockAdjustID = '" + stockAdjustIdSql + "' AND A.Quantity > 0");
                DataTable dt = sqlHelper.ExecuteDataTable(sb.ToString());
                // One FEntity is added per detail row, so a goods line split over three sizes adds
                // three lines to the document.
                foreach (DataRow dr in dt.Rows) {
                    long goodsId = DataConverter.ToLong(dr["GoodsId"], 0);
                    string goodsNo = DataConverter.ToString(dr["GoodsNo"]);
                    decimal unitPrice = DataConverter.ToDecimal(dr["UnitPrice"]);
                    string unit = DataConverter.ToString(dr["Unit"]);
                    // Quantity is the detail row's own value, not the goods line total; it fills
                    // FRealQty, FQty and FActQty alike.
                    int quantity = DataConverter.ToInt(dr["Quantity"]);
                    string colorCode = DataConverter.ToString(dr["ColorCode"]);
                    string sizeCode = DataConverter.ToString(dr["Size"]);

                    // A goods record with no unit falls back to Pcs.
                    if (string.IsNullOrEmpty(unit)) {
                        unit = "Pcs";
                    }
                    string otherUnit = GoodsHelper.GetGoodsOtherUnit(goodsId, synchRequest.BranchId, sqlHelper);
                    if (string.IsNullOrEmpty(otherUnit)) {
                        otherUnit = "Pcs";
                    }
                    // Color and size codes go in as the line's two auxiliary attributes, and both
                    // owner and keeper are the branch's stock organization.
                    req.FEntity.Add(new FEntity {
                        FMaterialID = new FNumberObj { FNumber = goodsNo },
                        FAuxPropId = new {
                            FATTRIBUTE = new FNumberObj { FNumber = colorCode },
                            FATTRIBUTE2 = new FNumberObj { FNumber = sizeCode }
                        },
                        FUnitID = new FNumberObj { FNumber = unit },
                        FRealQty = quantity,
                        FPrice = unitPrice,
                        FOwnerTypeID = "BD_OwnerOrg",
                        FOwnerID = new FNumberObj { FNumber = stockOrgCode },
                        FStockID = new FNumberObj { FNumber = warehouse.WarehouseCode },
                        FQty = quantity,
                        FActQty = quantity,
                        FStockStatusID = new FNumberObj { FNumber = "KCZT01_SYS" },
                        FKeeperTypeID = "BD_KeeperOrg",
                        FKeeperID = new FNumberObj { FNumber = stockOrgCode }
                    });
                }
                // The request is wrapped in SaveParam and posted as a Save on STK_MISCELLANEOUS;
                // BranchId and billId are copied so the post is tied to this branch and
                // adjustment.
                SaveParam<ReqMisCellaneous> saveParam = new SaveParam<ReqMisCellaneous>(req);
                string modelUrl = "STK_MISCELLANEOUS";
                SaveRequest saveRequest = new SaveRequest(modelUrl, saveParam);
                saveRequest.BranchId = synchRequest.BranchId;
                saveRequest.billId = synchRequest.BillId;
                SynchResult synchResult = RequestUtility.PostGetJson(saveRequest);
                // The JSON in Datas is read as a SaveResult; on failure each error message is
                // collected, otherwise the first success entity's Number is kept as the receipt
                // number.
                SaveResult saveResult = JsonConvert.DeserializeObject<SaveResult>(synchResult.Datas);

                if (!saveResult.Result.ResponseStatus.IsSuccess) {
                    foreach (RepoError err in saveResult.Result.ResponseStatus.Errors) {
                        errorDescs.AppendLine(err.Message);
                    }
                } else {
                    receiptNo = saveResult.Result.ResponseStatus.SuccessEntitys[0].Number;
                    codes.Add(receiptNo);
                }
            }

            sb.Clear();
            // The same count for negative quantities decides whether an issue document is built.
            sb.AppendLine("SELECT COUNT(1) FROM dbo.ErpStockAdjustGoods WITH(NOLOCK) WHERE StockAdjustID = '" + stockAdjustIdSql + "' AND Quantity < 0");
            int qtyOUt = DataConverter.ToInt(sqlHelper.ExecuteScalar(sb.ToString()));
            if (qtyOUt != 0) {
                // The issue header mirrors the receipt but uses its own bill type, sets FBizType
                // to 0 and gives the department through FDeptId.
                ReqMisDelivery req = new ReqMisDelivery();
                req.FBillTypeID = new FNumberObj { FNumber = "QTCKD01_SYS" };
                req.FStockOrgId = new FNumberObj { FNumber = stockOrgCode };
                req.FDate = stockAdjust.AdjustDate.ToString("yyyy-MM-dd");
                req.FStockDirect = "GENERAL";
                req.FNote = stockAdjust.Remark;
                req.FBizType = "0";
                req.FEntity = new List<FEntity> { };
                req.F_ZXJ_CHECKBOX = true;
                req.F_ZXJ_TEXT = stockAdjust.StockAdjustID;
                req.FDeptId = new FNumberObj { FNumber = deptCode };
                sb.Clear();
                sb.AppendLine("SELECT A.GoodsId,G.GoodsNo,A.UnitPrice,G.Unit");
                sb.AppendLine(",B.ColorId,GC.ColorCode");
                sb.AppendLine(",B.SizeId,GS.Size");
                sb.AppendLine(",B.SpecId,GSP.SpecName");
                sb.AppendLine(",B.Quantity");
                sb.AppendLine("FROM dbo.ErpStockAdjustGoods A WITH(NOLOCK)");
                sb.AppendLine("INNER JOIN dbo.ErpStockAdjustGoodsDetail B WITH(NOLOCK) ON B.StockAdjustGoodsID = A.StockAdjustGoodsID");
                sb.AppendLine("INNER JOIN dbo.ErpGoods G WITH(NOLOCK) ON G.GoodsId = A.GoodsId");
                sb.AppendLine("INNER JOIN dbo.ErpGoodsColor GC WITH(NOLOCK) ON GC.GoodsId = A.GoodsId AND GC.ColorId = B.ColorId");
                sb.AppendLine("INNER JOIN dbo.ErpGoodsSize GS WITH(NOLOCK) ON GS.GoodsId = A.GoodsId AND GS.SizeId = B.SizeId");
                sb.AppendLine("INNER JOIN dbo.ErpGoodsSpec GSP WITH(NOLOCK) ON GSP.GoodsId = A.GoodsId AND GSP.SpecId = B.SpecId");
                sb.AppendLine("WHERE A.StockAdjustID = '" + stockAdjustIdSql + "' AND A.Quantity < 0");
                DataTable dt = sqlHelper.ExecuteDataTable(sb.ToString());
                foreach (DataRow dr in dt.Rows) {
                    long goodsId = DataConverter.ToLong(dr["GoodsId"], 0);
                    string goodsNo = DataConverter.ToString(dr["GoodsNo"]);
                    decimal unitPrice = DataConverter.ToDecimal(dr["UnitPrice"]);
                    string unit = DataConverter.ToString(dr["Unit"]);
                    // Issue lines carry positive amounts: a detail quantity of -5 becomes 5 here.
                    int quantity = 0 - DataConverter.ToInt(dr["Quantity"]);
                    string colorCode = DataConverter.ToString(dr["ColorCode"]);
                    string sizeCode = DataConverter.ToString(dr["Size"]);

                    if (string.IsNullOrEmpty(unit)) {
                        unit = "Pcs";
                    }
                    string otherUnit = GoodsHelper.GetGoodsOtherUnit(goodsId, synchRequest.BranchId, sqlHelper);
                    if (string.IsNullOrEmpty(otherUnit)) {
                        otherUnit = "Pcs";
                    }
                    // Unlike receipt lines, issue lines also set FBaseUnitId to the same unit.
                    req.FEntity.Add(new FEntity {
                        FMaterialID = new FNumberObj { FNumber = goodsNo },
                        FAuxPropId = new {
                            FATTRIBUTE = new FNumberObj { FNumber = colorCode },
                            FATTRIBUTE2 = new FNumberObj { FNumber = sizeCode }
                        },
                        FUnitID = new FNumberObj { FNumber = unit },
                        FRealQty = quantity,
                        FPrice = unitPrice,
                        FOwnerTypeID = "BD_OwnerOrg",
                        FOwnerID = new FNumberObj { FNumber = stockOrgCode },
                        FStockID = new FNumberObj { FNumber = warehouse.WarehouseCode },
                        FQty = quantity,
                        FActQty = quantity,
                        FStockStatusID = new FNumberObj { FNumber = "KCZT01_SYS" },
                        FKeeperTypeID = "BD_KeeperOrg",
                        FKeeperID = new FNumberObj { FNumber = stockOrgCode },
                        FBaseUnitId = new FNumberObj { FNumber = unit }
                    });
                }
                // Posted as a Save on STK_MisDelivery; the issue number or its errors are recorded
                // the same way as for the receipt.
                SaveParam<ReqMisDelivery> saveParam = new SaveParam<ReqMisDelivery>(req);
                string modelUrl = "STK_MisDelivery";
                SaveRequest saveRequest = new SaveRequest(modelUrl, saveParam);
                saveRequest.BranchId = synchRequest.BranchId;
                saveRequest.billId = synchRequest.BillId;
                SynchResult synchResult = RequestUtility.PostGetJson(saveRequest);
                SaveResult saveResult = JsonConvert.DeserializeObject<SaveResult>(synchResult.Datas);

                if (!saveResult.Result.ResponseStatus.IsSuccess) {
                    foreach (RepoError err in saveResult.Result.ResponseStatus.Errors) {
                        errorDescs.AppendLine(err.Message);
                    }
                } else {
                    issueNo = saveResult.Result.ResponseStatus.SuccessEntitys[0].Number;
                    codes.Add(issueNo);
                }
            }

            // Any error message from either save fails the whole upload and undoes the other save:
            // if the receipt saved but the issue did not, the receipt is deleted by its number,
            // and the reverse likewise. The delete responses are not checked.
            result.errorDesc = errorDescs.ToString();
            if (!string.IsNullOrEmpty(result.errorDesc)) {
                result.IsSuccess = false;
                if (!string.IsNullOrEmpty(receiptNo)) {
                    string formId = "STK_MISCELLANEOUS";
                    DeleteRequest apiRequestBack = new DeleteRequest(formId, new { Numbers = new List<string> { receiptNo } });
                    RequestUtility.PostGetJson(apiRequestBack);
                }
                if (!string.IsNullOrEmpty(issueNo)) {
                    string formId = "STK_MisDelivery";
                    DeleteRequest apiRequestBack = new DeleteRequest(formId, new { Numbers = new List<string> { issueNo } });
                    RequestUtility.PostGetJson(apiRequestBack);
                }
            } else {
                if (!string.IsNullOrEmpty(receiptNo)) {
                    string formId = "STK_MISCELLANEOUS";
                    // Each document is submitted before it is audited; a refused step marks the
                    // upload failed with its messages, and a refused submit skips the audit.
                    SubmitRequest apiRequestBack = new SubmitRequest(formId, new { Numbers = new List<string> { receiptNo } });
                    AuditRequest apiRequestBackAudit = new AuditRequest(formId, new { Numbers = new List<string> { receiptNo } });
                    if (!RequestUtility.IsFailed(RequestUtility.PostGetJson(apiRequestBack).Datas, result))
                        RequestUtility.IsFailed(RequestUtility.PostGetJson(apiRequestBackAudit).Datas, result);
                }
                // The issue goes through the same submit then audit sequence after the receipt,
                // and runs even when the receipt's submit or audit was refused.
                if (!string.IsNullOrEmpty(issueNo)) {
                    string formId = "STK_MisDelivery";
                    SubmitRequest apiRequestBack = new SubmitRequest(formId, new { Numbers = new List<string> { issueNo } });
                    AuditRequest apiRequestBackAudit = new AuditRequest(formId, new { Numbers = new List<string> { issueNo } });
                    if (!RequestUtility.IsFailed(RequestUtility.PostGetJson(apiRequestBack).Datas, result))
                        RequestUtility.IsFailed(RequestUtility.PostGetJson(apiRequestBackAudit).Datas, result);
                }
                // code is set once both saves succeed, even when a submit or audit is refused; when
                // no rows moved, it is an empty string.
                result.code = string.Join(",", codes);
            }
            // When a save failed, code is never set and errorDesc holds the joined save messages.
            return result;
        }

    }
}
