/*
 * Pushes one local purchase receipt to the KingDee ERP as an inbound stock bill (form
 * STK_InStock), then submits and approves it. Upload reads four per-branch options and stops at
 * the first empty one. It then loads the receipt with its supplier and warehouse and builds one
 * bill line per goods detail row from a joined query. The bill is posted through RequestUtility.
 * The number returned by the save is stored in the result's code and reused by the submit and
 * approve calls, so both must follow a successful save, in that order. Download is not supported.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using Comradesoft.Cloud.API.Entity;
using Comradesoft.Cloud.KingDee.Models.Request;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.KingDee.Entities.Request;
using ECApi.KingDee.Utilities;
using Kingdee.BOS.WebApi.DataEntities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.KingDee.Synch
{
    public class InStock : ISynch
    {
        /// <summary>
        /// Only the upload direction exists; any call here throws NotSupportedException.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Same result rules as the outbound upload: after a successful save, a refused submit or
        /// approve still fails the result.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            // The result starts as success with an empty error text; each later failure path
            // overwrites these before returning.
            SynchResult synchResult = new SynchResult();
            synchResult.IsSuccess = true;
            synchResult.errorDesc = string.Empty;

            SQLHelper sqlHelper = new SQLHelper();
            StringBuilder sbSql = new StringBuilder();

            // Each option is read by name for the request's branch; the four values feed the
            // header organizations, the settlement currency and the line owner.
            string receiveOrg = ECApiUtils.GetGyOptionByBranchId("收料组织", synchRequest.BranchId);
            string purchaseOrg = ECApiUtils.GetGyOptionByBranchId("采购组织", synchRequest.BranchId);
            string settleOrg = ECApiUtils.GetGyOptionByBranchId("结算组织", synchRequest.BranchId);
            string moneyType = ECApiUtils.GetGyOptionByBranchId("结算币别", synchRequest.BranchId);

            // Checks run in this order and return at the first empty option, so a call reports
            // only one missing setting, each with its own message.
            if (string.IsNullOrEmpty(receiveOrg))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "收料组织不能为空,请到API参数设置";
                return synchResult;
            }
            else if (string.IsNullOrEmpty(purchaseOrg))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "采购组织不能为空,请到API参数设置";
                return synchResult;
            }
            else if (string.IsNullOrEmpty(settleOrg))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "结算组织不能为空,请到API参数设置";
                return synchResult;
            }
            else if (string.IsNullOrEmpty(moneyType))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "结算币别不能为空,请到API参数设置";
                return synchResult;
            }

            // Supplier and warehouse are found through IDs stored on the receipt, so the receipt
            // lookup must come first; their codes are later written into the bill.
            ErpReceipt erpReceipt = EntityHelper.GetEntityByWhere_NoLock<ErpReceipt>("WHERE ReceiptId = @ReceiptId", new { ReceiptId = synchRequest.BillId });
            ErpSupply erpSupply = EntityHelper.GetEntityByWhere_NoLock<ErpSupply>("WHERE SupplyId = @SupplyId", new { SupplyId = erpReceipt.SupplyId });
            ErpWarehouse erpWarehouse = EntityHelper.GetEntityByWhere_NoLock<ErpWarehouse>("WHERE WarehouseId = @WarehouseId", new { WarehouseId = erpReceipt.WarehouseId });

            ReqInStock reqInStock = new ReqInStock();
            // Every organization, the supplier and the bill type are passed as FNumber codes, not
            // internal IDs.
            reqInStock.FBillTypeID = new FNumberObj() { FNumber = "RKD01_SYS" };
            reqInStock.FStockOrgId = new FNumberObj() { FNumber = receiveOrg };
            reqInStock.FPurchaseOrgId = new FNumberObj() { FNumber = purchaseOrg };
            reqInStock.FSupplierId = new FNumberObj() { FNumber = erpSupply.SupplyCode };
            reqInStock.FInStockFin = new FInStockFin() { FSettleOrgId = new FNumberObj() { FNumber = settleOrg }, FSettleCurrId = new FNumberObj() { FNumber = moneyType }, FPriceTimePoint = "1" };
            reqInStock.FInStockEntry = new List<FInStockEntry>();
            // F_ZXJ_TEXT copies the local receipt ID onto the ERP bill, linking the ERP record
            // back to its source.
            reqInStock.F_ZXJ_CHECKBOX = true;
            reqInStock.F_ZXJ_TEXT = erpReceipt.ReceiptId;

            sbSql.Clear();
            // Yields one row per detail row, which is a colour/size/spec quantity of a goods line;
            // price and goods number come from the goods line and repeat across its details. The
            // inner joins drop any detail whose colour, size or spec has no matching row for that
            // goods.
            sbSql.AppendLine("SELECT A.GoodsId,G.GoodsNo,A.Price,G.Unit");
            sbSql.AppendLine(",B.ColorId,GC.ColorCode");
            sbSql.AppendLine(",B.SizeId,GS.Size");
            sbSql.AppendLine(",B.SpecId,GSP.SpecName");
            sbSql.AppendLine(",B.Quantity");
            sbSql.AppendLine("FROM dbo.ErpReceiptGoods A WITH(NOLOCK)");
            sbSql.AppendLine("INNER JOIN dbo.ErpReceiptGoodsDetail B WITH(NOLOCK) ON B.ReceiptGoodsId = A.ReceiptGoodsId");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoods G WITH(NOLOCK) ON G.GoodsId = A.GoodsId");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoodsColor GC WITH(NOLOCK) ON GC.GoodsId = A.GoodsId AND GC.ColorId = B.ColorId");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoodsSize GS WITH(NOLOCK) ON GS.GoodsId = A.GoodsId AND GS.SizeId = B.SizeId");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoodsSpec GSP WITH(NOLOCK) ON GSP.GoodsId = A.GoodsId AND GSP.SpecId = B.SpecId");
            // Single quotes are doubled so the ID stays inside the T-SQL literal, e.g. AB'1
            // becomes AB''1; a null ID is sent as an empty literal.
            sbSql.AppendLine("WHERE A.ReceiptId = '" + (erpReceipt.ReceiptId ?? string.Empty).Replace("'", "''") + "'");

            DataTable dt = sqlHelper.ExecuteDataTable(sbSql.ToString());
            // With no rows the bill is still posted, with an empty entry list.
            foreach (DataRow row in dt.Rows)
            {
                long goodsId = DataConverter.ToLong(row["GoodsId"], 0);
                string goodsNo = DataConverter.ToString(row["GoodsNo"]);
                decimal price = DataConverter.ToDecimal(row["Price"]);
                string unit = DataConverter.ToString(row["Unit"]);
                int quantity = DataConverter.ToInt(row["Quantity"]);

                string colorCode = DataConverter.ToString(row["ColorCode"]);
                string size = DataConverter.ToString(row["Size"]);

                // An empty unit falls back to Pcs; this unit is used as the remaining in-stock
                // unit of the line.
                if (string.IsNullOrEmpty(unit))
                {
                    unit = "Pcs";
                }

                // The alternative unit is looked up per goods and branch, also defaulting to Pcs,
                // and serves as both the stock unit and the price unit of the line.
                string goodsOtherUnit = GoodsHelper.GetGoodsOtherUnit(goodsId, synchRequest.BranchId, sqlHelper);
                if (string.IsNullOrEmpty(goodsOtherUnit))
                {
                    goodsOtherUnit = "Pcs";
                }
                // Colour code and size go into the two auxiliary flex values; the same quantity
                // fills real, remaining and price-base quantity, and the purchase organization
                // owns the stock.
                reqInStock.FInStockEntry.Add(new FInStockEntry()
                {
                    FMaterialId = new FNumberObj() { FNumber = goodsNo },
                    FUnitID = new FNumberObj() { FNumber = goodsOtherUnit },
                    FAuxPropId = new { FMaterialAuxFlexValue1 = new FNumberObj() { FNumber = colorCode }, FMaterialAuxFlexValue2 = new FNumberObj() { FNumber = size } },
                    FPriceUnitID = new FNumberObj() { FNumber = goodsOtherUnit },
                    FPrice = price,
                    FStockId = new FNumberObj() { FNumber = erpWarehouse.WarehouseCode },
                    FOWNERTYPEID = "BD_OwnerOrg",
                    FRemainInStockUnitId = new FNumberObj() { FNumber = unit },
                    FRemainInStockQty = quantity,
                    FRealQty = quantity,
                    FPriceBaseQty = quantity,
                    FOWNERID = new FNumberObj() { FNumber = purchaseOrg }
                });
            }

            SaveParam<ReqInStock> saveParam = new SaveParam<ReqInStock>(reqInStock);
            string formid = "STK_InStock";

            SaveRequest saveRequest = new SaveRequest(formid, saveParam);
            saveRequest.BranchId = synchRequest.BranchId;
            saveRequest.billId = synchRequest.BillId;

            // The raw JSON reply in Datas is parsed into SaveResult before its status can be
            // checked.
            SynchResult result = RequestUtility.PostGetJson(saveRequest);
            SaveResult saveResult = JsonConvert.DeserializeObject<SaveResult>(result.Datas);

            // On a rejected save every returned error message is joined, one per line, into
            // errorDesc, and no bill number is set.
            if (!saveResult.Result.ResponseStatus.IsSuccess)
            {
                synchResult.IsSuccess = false;
                StringBuilder errMessage = new StringBuilder();
                foreach (RepoError repoError in saveResult.Result.ResponseStatus.Errors)
                {
                    errMessage.AppendLine(repoError.Message);
                }
                synchResult.errorDesc = errMessage.ToString();
                return synchResult;
            }

            // Only the first success entity is read, because the request saves a single bill.
            synchResult.code = saveResult.Result.ResponseStatus.SuccessEntitys[0].Number;

            //提交采购入库单
            SubmitRequest submitRequest = new SubmitRequest(formid, new { Numbers = new List<string>() { synchResult.code } });
            submitRequest.BranchId = synchRequest.BranchId;
            // Submit runs before approve; a refused step returns IsSuccess false with the saved
            // number kept in code.
            if (RequestUtility.IsFailed(RequestUtility.PostGetJson(submitRequest).Datas, synchResult))
            {
                return synchResult;
            }

            //审核采购入库单
            AuditRequest auditRequest = new AuditRequest(formid, new { Numbers = new List<string>() { synchResult.code } });
            auditRequest.BranchId = synchRequest.BranchId;
            // The approve outcome is not branched on; whatever IsFailed records in synchResult is
            // what gets returned.
            RequestUtility.IsFailed(RequestUtility.PostGetJson(auditRequest).Datas, synchResult);

            return synchResult;
        }
    }
}
