/*
 * Turns one local purchase return into a material-return bill on the remote ERP and moves it
 * through save, submit and audit, in that order. Upload reads five per-branch options and loads
 * the return header with its supplier and warehouse. It then builds one entry per detail row of a
 * joined goods query. The save reply supplies the bill number that the submit and audit requests
 * name, so each step depends on the one before it, and the first refusal ends the call. The
 * outcome, the error text and that number all go back to the caller in one SynchResult.
 */
using Comradesoft.Cloud.KingDee.Models.Request;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.KingDee.Entities;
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
    /// <summary>
    /// 退料单
    /// </summary>
    public class Alnotec : ISynch
    {
        /// <summary>
        /// Only the upload direction exists for this bill, so any download request fails with
        /// NotSupportedException.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {

            // The result starts as a success. Every failure branch below sets IsSuccess false and
            // returns at once, so a result that reaches the end unchanged means save, submit and
            // audit all passed.
            var synchResult = new SynchResult();
            synchResult.IsSuccess = true;
            synchResult.errorDesc = string.Empty;
            var sqlHelper = new SQLHelper();
            var sbSql = new StringBuilder();

            //退料组织
            string StockOrgId = ECApiUtils.GetGyOptionByBranchId("退料组织", synchRequest.BranchId);
            //需求组织
            string RequireOrgId = ECApiUtils.GetGyOptionByBranchId("需求组织", synchRequest.BranchId);
            //采购组织
            string PurchaseOrgId = ECApiUtils.GetGyOptionByBranchId("采购组织", synchRequest.BranchId);
            //结算组织
            string SettleOrgId = ECApiUtils.GetGyOptionByBranchId("结算组织", synchRequest.BranchId);
            //结算币别
            string SettleCurrId = ECApiUtils.GetGyOptionByBranchId("结算币别", synchRequest.BranchId);

            // The options are checked in a fixed order and only the first empty one is reported.
            // For example, if both the require organisation and the settlement currency are unset,
            // errorDesc names only the require organisation. Nothing is read or posted until all
            // five are present.
            if (string.IsNullOrEmpty(StockOrgId))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "退料组织不能为空,请到API参数设置";
                return synchResult;
            }
            else if (string.IsNullOrEmpty(RequireOrgId))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "需求组织不能为空,请到API参数设置";
                return synchResult;
            }
            else if (string.IsNullOrEmpty(PurchaseOrgId))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "采购组织不能为空,请到API参数设置";
                return synchResult;
            }
            else if (string.IsNullOrEmpty(SettleOrgId))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "结算组织不能为空,请到API参数设置";
                return synchResult;
            }
            else if (string.IsNullOrEmpty(SettleCurrId))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "结算币别不能为空,请到API参数设置";
                return synchResult;
            }


            //采购退货单
            ErpPurchaseReturn PurchaseReturn = EntityHelper.GetEntityByWhere_NoLock<ErpPurchaseReturn>("WHERE PurchaseReturnId = @PurchaseReturnId",
                new { PurchaseReturnId = synchRequest.BillId });
            //供应商资料
            ErpSupply Supply = EntityHelper.GetEntityByWhere_NoLock<ErpSupply>("WHERE SupplyId = @SupplyId",
                new { SupplyId = PurchaseReturn.SupplyId });
            //仓库资料
            ErpWarehouse Warehouse = EntityHelper.GetEntityByWhere_NoLock<ErpWarehouse>("WHERE WarehouseId = @WarehouseId",
                new { WarehouseId = PurchaseReturn.WarehouseId });

            // The header mixes branch options with the loaded records. The supplier is sent by
            // SupplyCode rather than its local id, and the return date is sent as yyyy-MM-dd text
            // with the time dropped. The bill type, FMRTYPE, FMRMODE and FPriceTimePoint are fixed
            // values sent as they stand.
            var ReqAlnotec = new ReqAlnotec();
            ReqAlnotec.FBillTypeID = new FNumberObj { FNumber = "TLD01_SYS" };
            ReqAlnotec.FDate = PurchaseReturn.PurchaseReturnDate.ToString("yyyy-MM-dd");
            ReqAlnotec.FMRTYPE = "B";
            ReqAlnotec.FMRMODE = "B";
            ReqAlnotec.FStockOrgId = new FNumberObj { FNumber = StockOrgId };
            ReqAlnotec.FRequireOrgId = new FNumberObj { FNumber = RequireOrgId };
            ReqAlnotec.FPurchaseOrgId = new FNumberObj { FNumber = PurchaseOrgId };
            ReqAlnotec.FSupplierID = new FNumberObj { FNumber = Supply.SupplyCode };
            ReqAlnotec.FDESCRIPTION = PurchaseReturn.Remark;
            ReqAlnotec.FPurAlnotecFin = new FPurAlnotecFin
            {
                FSettleOrgId = new FNumberObj { FNumber = SettleOrgId },
                FSettleCurrId = new FNumberObj { FNumber = SettleCurrId },
                FPriceTimePoint = "1"
            };
            // The entry list starts empty and only the loop below fills it, so a return whose
            // detail query finds no rows is still posted with no entries.
            ReqAlnotec.FPurAlnotecEntry = new List<FPurAlnotecEntry>();
            ReqAlnotec.F_ZXJ_CHECKBOX = true;
            // The local PurchaseReturnId is copied onto the remote bill, which ties that bill to
            // the record it came from.
            ReqAlnotec.F_ZXJ_TEXT = PurchaseReturn.PurchaseReturnId;

            sbSql.Clear();
            // The query returns one row per detail line, not per goods line. A goods line with
            // three colour-size-spec rows yields three entries, each repeating that goods line's
            // Price. The inner joins drop any detail whose colour, size or spec has no matching
            // row for that goods.
            sbSql.AppendLine("SELECT A.GoodsId,G.GoodsNo,A.Price,G.Unit");
            sbSql.AppendLine(",B.ColorId,GC.ColorCode");
            sbSql.AppendLine(",B.SizeId,GS.Size");
            sbSql.AppendLine(",B.SpecId,GSP.SpecName");
            sbSql.AppendLine(",B.Quantity");
            sbSql.AppendLine("FROM dbo.ErpPurchaseReturnGoods A WITH(NOLOCK)");
            sbSql.AppendLine("INNER JOIN dbo.ErpPurchaseReturnGoodsDetail B WITH(NOLOCK) ON B.PurchaseReturnGoodsId = A.PurchaseReturnGoodsId");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoods G WITH(NOLOCK) ON G.GoodsId = A.GoodsId");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoodsColor GC WITH(NOLOCK) ON GC.GoodsId = A.GoodsId AND GC.ColorId = B.ColorId");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoodsSize GS WITH(NOLOCK) ON GS.GoodsId = A.GoodsId AND GS.SizeId = B.SizeId");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoodsSpec GSP WITH(NOLOCK) ON GSP.GoodsId = A.GoodsId AND GSP.SpecId = B.SpecId");
            // The id is embedded as a quoted literal with its single quotes doubled, so ab'c
            // becomes 'ab''c'. Appending an empty string turns a null id into ''.
            sbSql.AppendLine("WHERE A.PurchaseReturnId = '" + (PurchaseReturn.PurchaseReturnId + "").Replace("'", "''") + "'");
            var dtResult = sqlHelper.ExecuteDataTable(sbSql.ToString());

            foreach (DataRow row in dtResult.Rows)
            {
                long GoodsId = ComradeSoft.Common.DataConverter.ToLong(row["GoodsId"]);
                var GoodsNo = ComradeSoft.Common.DataConverter.ToString(row["GoodsNo"]);
                decimal Price = ComradeSoft.Common.DataConverter.ToDecimal(row["Price"]);
                string Unit = ComradeSoft.Common.DataConverter.ToString(row["Unit"]);
                int Quantity = ComradeSoft.Common.DataConverter.ToInt(row["Quantity"]);
                var ColorCode = ComradeSoft.Common.DataConverter.ToString(row["ColorCode"]);
                var Size = ComradeSoft.Common.DataConverter.ToString(row["Size"]);

                // Two units are resolved separately. FUnitID falls back to Pcs when the goods has
                // no Unit, and the price unit falls back to Pcs when the branch's other-unit
                // lookup returns nothing.
                if (string.IsNullOrEmpty(Unit))
                {
                    Unit = "Pcs";
                }
                // This lookup runs up to two more queries per row on the same SQLHelper, so a
                // return with 50 detail rows can issue 100 extra queries.
                string FPriceUnitID = GoodsHelper.GetGoodsOtherUnit(GoodsId, synchRequest.BranchId, sqlHelper);
                if (string.IsNullOrEmpty(FPriceUnitID))
                {
                    FPriceUnitID = "Pcs";
                }

                // Every entry takes the header warehouse's code as its stock and the stock
                // organisation as its owner. Colour and size fill the two aux-property fields, and
                // the carry unit reuses the price unit.
                ReqAlnotec.FPurAlnotecEntry.Add(new FPurAlnotecEntry
                {
                    FMaterialId = new FNumberObj { FNumber = GoodsNo },
                    FUnitID = new FNumberObj { FNumber = Unit },
                    FAuxPropId = new
                    {
                        FAUXPROPID__FF100001 = new FNumberObj { FNumber = ColorCode },
                        FAUXPROPID__FF100002 = new FNumberObj { FNumber = Size }
                    },
                    FPriceUnitID = new FNumberObj { FNumber = FPriceUnitID },
                    FPrice = Price,
                    FStockId = new FNumberObj { FNumber = Warehouse.WarehouseCode },
                    FOWNERTYPEID = "BD_OwnerOrg",
                    FCarryUnitId = new FNumberObj { FNumber = FPriceUnitID },
                    FOWNERID = new FNumberObj { FNumber = StockOrgId },
                    FRMREALQTY = Quantity
                });
            }

            var saveParam = new SaveParam<ReqAlnotec>(ReqAlnotec);
            var posttype = "PUR_ALNOTEC";
            var saveRequest = new SaveRequest(posttype, saveParam);
            saveRequest.BranchId = synchRequest.BranchId;
            // Only the save request gets the local bill id, which SaveLog stores with that
            // exchange. The submit and audit requests below set only BranchId.
            saveRequest.billId = synchRequest.BillId;
            // Gateway failures throw out of this method; business failures in the save, submit or
            // audit result come back as IsSuccess false.
            var syncResult = RequestUtility.PostGetJson(saveRequest);

            // 反序列化 服务端返回数据
            var saveResult = JsonConvert.DeserializeObject<SaveResult>(syncResult.Datas);
            // If the save is refused, every error message is joined one per line into errorDesc.
            // The method then returns with code still unset, so nothing is submitted.
            if (!saveResult.Result.ResponseStatus.IsSuccess)
            {
                synchResult.IsSuccess = false;
                StringBuilder sbErrorMsg = new StringBuilder();
                foreach (RepoError err in saveResult.Result.ResponseStatus.Errors)
                {
                    sbErrorMsg.AppendLine(err.Message);
                }
                synchResult.errorDesc = sbErrorMsg.ToString();
                return synchResult;
            }
            //提交参数
            synchResult.code = saveResult.Result.ResponseStatus.SuccessEntitys[0].Number;
            // The first success entity's Number is the bill number the save assigned. It is stored
            // in code before the submit and stays there even if the submit or audit fails later.
            var submitRequest = new SubmitRequest(posttype, new { Numbers = new List<string>() { synchResult.code } });
            submitRequest.BranchId = synchRequest.BranchId;
            // A refused submit or audit returns IsSuccess false with the saved number kept in
            // code; gateway errors throw.
            if (RequestUtility.IsFailed(RequestUtility.PostGetJson(submitRequest).Datas, synchResult))
            {
                return synchResult;
            }

            //审核
            var auditRequest = new AuditRequest(posttype, new { Numbers = new List<string>() { synchResult.code } });
            auditRequest.BranchId = synchRequest.BranchId;
            // IsFailed writes any audit refusal into synchResult. Its return value is not needed,
            // because the method returns the same object either way.
            RequestUtility.IsFailed(RequestUtility.PostGetJson(auditRequest).Datas, synchResult);

            return synchResult;
        }

    }
}
