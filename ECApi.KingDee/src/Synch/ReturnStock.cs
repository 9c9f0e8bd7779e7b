/*
 * Turns one local return receipt into a sales-return bill on the remote ERP and moves it through
 * save, submit and audit. Upload reads four per-branch options and loads the receipt with its
 * customer and warehouse. It then builds one entry per detail row of a joined goods query. The
 * bill number from the save reply is what the submit and audit requests use, so the steps run
 * strictly in order and stop at the first refusal. SynchResult carries the outcome, the error text
 * and that number back to the caller.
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
    /// 退货单
    /// </summary>
    public class ReturnStock : ISynch
    {
        /// <summary>
        /// Downloads are not offered for this bill, and any download request fails with
        /// NotSupportedException.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {

            // The result begins as a success. Each failure path below sets IsSuccess false and
            // returns immediately, so an untouched result at the end means all three posts
            // succeeded.
            var synchResult = new SynchResult();
            synchResult.IsSuccess = true;
            synchResult.errorDesc = string.Empty;
            var sqlHelper = new SQLHelper();
            var sbSql = new StringBuilder();

            //销售组织
            string SaleOrgId = ECApiUtils.GetGyOptionByBranchId("销售组织", synchRequest.BranchId);
            //发货组织
            string StockOrgId = ECApiUtils.GetGyOptionByBranchId("发货组织", synchRequest.BranchId);
            //结算组织
            string SettleOrgId = ECApiUtils.GetGyOptionByBranchId("结算组织", synchRequest.BranchId);
            //结算币别
            string SettleCurrId = ECApiUtils.GetGyOptionByBranchId("结算币别", synchRequest.BranchId);

            // The options are checked in a fixed order and only the first empty one is named. For
            // example, if the sales and settlement organisations are both unset, the error
            // mentions only the sales organisation. No database read or request happens until all
            // four options are set.
            if (string.IsNullOrEmpty(SaleOrgId))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "销售组织不能为空,请到API参数设置";
                return synchResult;
            }
            else if (string.IsNullOrEmpty(StockOrgId))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = "发货组织不能为空,请到API参数设置";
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

            //退货单
            ErpReceipt Receipt = EntityHelper.GetEntityByWhere_NoLock<ErpReceipt>("WHERE ReceiptId = @ReceiptId",
                new { ReceiptId = synchRequest.BillId });
            //客户资料
            ErpCustomer Customer = EntityHelper.GetEntityByWhere_NoLock<ErpCustomer>("WHERE CustomerId = @CustomerId",
                new { CustomerId = Receipt.CustomerId });
            //仓库
            ErpWarehouse Warehouse = EntityHelper.GetEntityByWhere_NoLock<ErpWarehouse>("WHERE WarehouseId = @WarehouseId",
                new { WarehouseId = Receipt.WarehouseId });

            // The customer is sent by CustomerCode, the date is sent as yyyy-MM-dd text, and the
            // bill type is a fixed code. The settlement currency and organisation sit in a nested
            // sub-header object rather than on the header itself.
            var ReqReturnStock = new ReqReturnStock();
            ReqReturnStock.FBillTypeID = new FNumberObj { FNumber = "XSTHD01_SYS" };
            ReqReturnStock.FDate = Receipt.ReceiptDate.ToString("yyyy-MM-dd");
            ReqReturnStock.FSaleOrgId = new FNumberObj { FNumber = SaleOrgId };
            ReqReturnStock.FRetcustId = new FNumberObj { FNumber = Customer.CustomerCode };
            ReqReturnStock.FStockOrgId = new FNumberObj { FNumber = StockOrgId };
            ReqReturnStock.SubHeadEntity = new SubHeadEntity
            {
                FSettleCurrID = new FNumberObj { FNumber = SettleCurrId },
                FSettleOrgID = new FNumberObj { FNumber = SettleOrgId }
            };
            // The entry list stays empty unless the loop below finds detail rows, and an empty
            // list is still posted.
            ReqReturnStock.FEntity = new List<FEntity>();
            ReqReturnStock.F_ZXJ_CHECKBOX = true;
            // The local ReceiptId goes into F_ZXJ_TEXT2 on the remote bill, which links that bill
            // back to its source receipt.
            ReqReturnStock.F_ZXJ_TEXT2 = Receipt.ReceiptId;

            sbSql.Clear();
            // The query yields one row per colour-size-spec detail, not per goods line, and every
            // detail row repeats its goods line's Price. Inner joins leave out any detail whose
            // colour, size or spec row is missing for that goods.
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
            // The receipt id is placed in quotes with any single quote doubled, so ab'c becomes
            // 'ab''c'. A null id becomes ''.
            sbSql.AppendLine("WHERE A.ReceiptId = '" + (Receipt.ReceiptId + "").Replace("'", "''") + "'");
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

                // The stock unit and the price unit each default to Pcs on their own: FUnitID when
                // the goods has no Unit, and the price unit when the other-unit lookup comes back
                // empty.
                if (string.IsNullOrEmpty(Unit))
                {
                    Unit = "Pcs";
                }
                // The lookup is repeated for every row and costs up to two queries each time, on
                // the sqlHelper shared with the main query.
                string FPriceUnitID = GoodsHelper.GetGoodsOtherUnit(GoodsId, synchRequest.BranchId, sqlHelper);
                if (string.IsNullOrEmpty(FPriceUnitID))
                {
                    FPriceUnitID = "Pcs";
                }

                // Each entry sends the detail quantity as both FRealQty and FActQty. It uses the
                // header warehouse code as stock, the stock organisation as owner, and the header
                // date again as FDeliveryDate. Colour and size fill the two aux-property fields.
                ReqReturnStock.FEntity.Add(new FEntity
                {
                    FMaterialID = new FNumberObj { FNumber = GoodsNo },
                    FAuxPropId = new
                    {
                        FAUXPROPID__FF100001 = new FNumberObj { FNumber = ColorCode },
                        FAUXPROPID__FF100002 = new FNumberObj { FNumber = Size }
                    },
                    FUnitID = new FNumberObj { FNumber = Unit },
                    FRealQty = Quantity,
                    FPrice = Price,
                    FOwnerTypeID = "BD_OwnerOrg",
                    FOwnerID = new FNumberObj { FNumber = StockOrgId },
                    FStockID = new FNumberObj { FNumber = Warehouse.WarehouseCode },
                    FActQty = Quantity,
                    //退货类型,需要另外处理,默认是完好退货
                    FReturnType = new FNumberObj { FNumber = "THLX01_SYS" },
                    //发货日期
                    FDeliveryDate = ReqReturnStock.FDate
                });
            }

            var saveParam = new SaveParam<ReqReturnStock>(ReqReturnStock);
            var posttype = "SAL_RETURNSTOCK";
            var saveRequest = new SaveRequest(posttype, saveParam);
            saveRequest.BranchId = synchRequest.BranchId;
            // The local bill id is set only on the save request, so only the save's log row
            // records it. Submit and audit carry BranchId alone.
            saveRequest.billId = synchRequest.BillId;
            // Gateway failures throw; business failures in the save, submit or audit result return
            // IsSuccess false.
            var syncResult = RequestUtility.PostGetJson(saveRequest);

            // 反序列化 服务端返回数据
            var saveResult = JsonConvert.DeserializeObject<SaveResult>(syncResult.Datas);
            // If the save is refused, all its error messages are joined one per line into
            // errorDesc. The method then returns before any submit, with code left unset.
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
            // The number of the first success entity identifies the saved bill. It is kept in code
            // before the submit, so it survives a later submit or audit failure.
            var submitRequest = new SubmitRequest(posttype, new { Numbers = new List<string>() { synchResult.code } });
            submitRequest.BranchId = synchRequest.BranchId;
            // Submit and audit responses are checked; a business failure at either step returns
            // IsSuccess false with the saved number kept in code, and gateway errors throw.
            if (RequestUtility.IsFailed(RequestUtility.PostGetJson(submitRequest).Datas, synchResult))
            {
                return synchResult;
            }

            //审核
            var auditRequest = new AuditRequest(posttype, new { Numbers = new List<string>() { synchResult.code } });
            auditRequest.BranchId = synchRequest.BranchId;
            // Any audit refusal is recorded in synchResult by IsFailed. The boolean it returns is
            // ignored because the same object is returned either way.
            RequestUtility.IsFailed(RequestUtility.PostGetJson(auditRequest).Datas, synchResult);

            return synchResult;
        }

    }
}
