/*
 * Pushes one local delivery to the KingDee ERP as a sales outbound bill (form SAL_OUTSTOCK), then
 * submits and approves it. Upload reads four per-branch options and returns at the first empty
 * one. It then loads the delivery with its warehouse and customer and builds one bill line per
 * goods detail row from a joined query. It also attaches a carrier tracking number taken from the
 * freight table. The number returned by the save goes into the result's code and is the key for
 * the following submit and approve calls. Download is not supported.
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
    public class OutStock : ISynch
    {
        /// <summary>
        /// Only uploading is implemented; Download always throws NotSupportedException.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns IsSuccess false with errorDesc on missing settings or a rejected save. Once the
        /// save succeeds, code holds the new ERP bill number; a refused submit or approve also
        /// returns IsSuccess false with its messages, and a refused submit skips the approve.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            // Starts as success; every failure path below overwrites IsSuccess and errorDesc
            // before returning.
            SynchResult synchResult = new SynchResult();
            synchResult.IsSuccess = true;
            synchResult.errorDesc = string.Empty;

            SQLHelper sqlHelper = new SQLHelper();
            StringBuilder sbSql = new StringBuilder();

            // Options are read by name for the request's branch: sales and shipping organizations,
            // settlement organization and settlement currency.
            string saleOrg = ECApiUtils.GetGyOptionByBranchId("销售组织", synchRequest.BranchId);
            string sendOrg = ECApiUtils.GetGyOptionByBranchId("发货组织", synchRequest.BranchId);
            string settleOrg = ECApiUtils.GetGyOptionByBranchId("结算组织", synchRequest.BranchId);
            string moneyType = ECApiUtils.GetGyOptionByBranchId("结算币别", synchRequest.BranchId);

            // Checked in this order, returning at the first empty option, so a call reports one
            // missing setting at a time.
            if (string.IsNullOrEmpty(saleOrg))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "销售组织不能为空,请到API参数设置";
                return synchResult;
            }
            else if (string.IsNullOrEmpty(sendOrg))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "发货组织不能为空,请到API参数设置";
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

            // Warehouse and customer are found through IDs held on the delivery, so the delivery
            // must be loaded first.
            ErpDelivery erpDelivery = EntityHelper.GetEntityByWhere_NoLock<ErpDelivery>("WHERE DeliveryID = @DeliveryID", new { DeliveryID = synchRequest.BillId });
            ErpWarehouse erpWarehouse = EntityHelper.GetEntityByWhere_NoLock<ErpWarehouse>("WHERE WarehouseId = @WarehouseId", new { WarehouseId = erpDelivery.WarehouseId });
            ErpCustomer erpCustomer = EntityHelper.GetEntityByWhere_NoLock<ErpCustomer>("WHERE CustomerId = @CustomerId", new { CustomerId = erpDelivery.CustomerId });

            ReqOutStock reqOutStock = new ReqOutStock();
            reqOutStock.FBillTypeID = new FNumberObj() { FNumber = "XSCKD01_SYS" };
            // The ERP bill date is taken from the delivery date as a year-month-day string.
            reqOutStock.FDate = erpDelivery.DeliveryDate.ToString("yyyy-MM-dd");
            reqOutStock.FSaleOrgId = new FNumberObj() { FNumber = saleOrg };
            reqOutStock.FCustomerID = new FNumberObj() { FNumber = erpCustomer.CustomerCode };
            reqOutStock.FStockOrgId = new FNumberObj() { FNumber = sendOrg };
            reqOutStock.FNote = erpDelivery.Remark;
            // Settlement currency and organization sit in the sub-header entity rather than on the
            // header itself.
            reqOutStock.SubHeadEntity = new SubHeadEntity() { FSettleCurrID = new FNumberObj() { FNumber = moneyType }, FSettleOrgID = new FNumberObj() { FNumber = settleOrg } };
            reqOutStock.FEntity = new List<FEntity>();
            // F_ZXJ_TEXT1 carries the local delivery ID onto the ERP bill, linking it back to its
            // source.
            reqOutStock.F_ZXJ_CHECKBOX = true;
            reqOutStock.F_ZXJ_TEXT1 = erpDelivery.DeliveryID;

            // Quotes are doubled once here and the escaped ID is reused by both queries below,
            // e.g. D'7 becomes D''7 inside the literal; a null ID becomes an empty literal.
            string deliveryIdSql = (erpDelivery.DeliveryID ?? string.Empty).Replace("'", "''");

            sbSql.Clear();
            // Returns one row per delivery detail, which is a colour/size/spec quantity; goods
            // number and price come from the goods line. The inner joins drop details whose
            // colour, size or spec has no row for that goods.
            sbSql.AppendLine("SELECT A.GoodsId,G.GoodsNo,A.Price,G.Unit");
            sbSql.AppendLine(",B.ColorId,GC.ColorCode");
            sbSql.AppendLine(",B.SizeId,GS.Size");
            sbSql.AppendLine(",B.SpecId,GSP.SpecName");
            sbSql.AppendLine(",B.Quantity");
            sbSql.AppendLine("FROM dbo.ErpDeliveryGoods A WITH(NOLOCK)");
            sbSql.AppendLine("INNER JOIN dbo.ErpDeliveryGoodsDetail B WITH(NOLOCK) ON B.DeliveryGoodsID = A.DeliveryGoodsID");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoods G WITH(NOLOCK) ON G.GoodsId = A.GoodsId");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoodsColor GC WITH(NOLOCK) ON GC.GoodsId = A.GoodsId AND GC.ColorId = B.ColorId");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoodsSize GS WITH(NOLOCK) ON GS.GoodsId = A.GoodsId AND GS.SizeId = B.SizeId");
            sbSql.AppendLine("INNER JOIN dbo.ErpGoodsSpec GSP WITH(NOLOCK) ON GSP.GoodsId = A.GoodsId AND GSP.SpecId = B.SpecId");
            sbSql.AppendLine("WHERE A.DeliveryID = '" + deliveryIdSql + "'");

            DataTable dt = sqlHelper.ExecuteDataTable(sbSql.ToString());
            // An empty result still posts a bill, with no lines.
            foreach (DataRow row in dt.Rows)
            {
                long goodsId = DataConverter.ToLong(row["GoodsId"], 0);
                string goodsNo = DataConverter.ToString(row["GoodsNo"]);
                decimal price = DataConverter.ToDecimal(row["Price"]);
                string unit = DataConverter.ToString(row["Unit"]);
                int quantity = DataConverter.ToInt(row["Quantity"]);

                string colorCode = DataConverter.ToString(row["ColorCode"]);
                string size = DataConverter.ToString(row["Size"]);

                // An empty goods unit falls back to Pcs; this unit becomes the line's unit on the
                // outbound bill.
                if (string.IsNullOrEmpty(unit))
                {
                    unit = "Pcs";
                }

                string goodsOtherUnit = GoodsHelper.GetGoodsOtherUnit(goodsId, synchRequest.BranchId, sqlHelper);
                if (string.IsNullOrEmpty(goodsOtherUnit))
                {
                    goodsOtherUnit = "Pcs";
                }

                // Colour code and size fill the two auxiliary flex values; the same quantity is
                // both real and actual quantity, and the shipping organization owns the stock.
                reqOutStock.FEntity.Add(new FEntity()
                {
                    FMaterialID = new FNumberObj() { FNumber = goodsNo },
                    FAuxPropId = new { FMaterialAuxFlexValue1 = new FNumberObj() { FNumber = colorCode }, FMaterialAuxFlexValue2 = new FNumberObj() { FNumber = size } },
                    FUnitID = new FNumberObj() { FNumber = unit },
                    FRealQty = quantity,
                    FPrice = price,
                    FOwnerTypeID = "BD_OwnerOrg",
                    FOwnerID = new FNumberObj() { FNumber = sendOrg },
                    FStockID = new FNumberObj() { FNumber = erpWarehouse.WarehouseCode },
                    FActQty = quantity
                });
            }

            sbSql.Clear();
            // TOP 1 has no ORDER BY, so if a delivery has several freight rows, which express
            // number is taken is not defined.
            sbSql.AppendLine("SELECT TOP 1 ExpressNo FROM dbo.ErpFreight WITH(NOLOCK) WHERE DeliveryId = '" + deliveryIdSql + "'");
            string expressNo = DataConverter.ToString(sqlHelper.ExecuteScalar(sbSql.ToString()));
            // The bill always carries exactly one trace line holding that number.
            reqOutStock.FOutStockTrace = new List<FOutStockTrace>() { new FOutStockTrace() { FCarryBillNo = expressNo } };

            SaveParam<ReqOutStock> saveParam = new SaveParam<ReqOutStock>(reqOutStock);
            string formid = "SAL_OUTSTOCK";

            SaveRequest saveRequest = new SaveRequest(formid, saveParam);
            saveRequest.BranchId = synchRequest.BranchId;
            saveRequest.billId = synchRequest.BillId;

            SynchResult result = RequestUtility.PostGetJson(saveRequest);
            // Datas holds the raw JSON reply, which is parsed here before its status is read.
            SaveResult saveResult = JsonConvert.DeserializeObject<SaveResult>(result.Datas);

            // A rejected save joins all returned messages, one per line, into errorDesc and leaves
            // code unset.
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

            // The first success entity holds the number of the single saved bill.
            synchResult.code = saveResult.Result.ResponseStatus.SuccessEntitys[0].Number;

            //提交销售出库单
            SubmitRequest submitRequest = new SubmitRequest(formid, new { Numbers = new List<string>() { synchResult.code } });
            submitRequest.BranchId = synchRequest.BranchId;
            // Submit must come before approve. Both run on the same bill number; a refused step
            // returns IsSuccess false with the saved number kept in code.
            if (RequestUtility.IsFailed(RequestUtility.PostGetJson(submitRequest).Datas, synchResult))
            {
                return synchResult;
            }

            //审核销售出库单
            AuditRequest auditRequest = new AuditRequest(formid, new { Numbers = new List<string>() { synchResult.code } });
            auditRequest.BranchId = synchRequest.BranchId;
            // The approve result is not branched on; whatever IsFailed records in synchResult is
            // what the caller gets.
            RequestUtility.IsFailed(RequestUtility.PostGetJson(auditRequest).Datas, synchResult);

            return synchResult;
        }
    }
}
