/*
 * Pulls dispatch lists from the remote API and turns each one with a non-zero shipped total into a
 * local ErpDelivery with goods and detail rows. Download builds the request, loops over the
 * returned lists, hands each to CreadeDownloadBill and gathers the yBillId/billType/billId rows it
 * returns into one table. CreadeDownloadBill keeps a GYAPIBillDownloadLog row keyed by ModuleId
 * "WareDelivery" and the list id. It uses that row to skip finished lists, then looks for an
 * ErpDelivery with that ManualNo before calling CreateDelivery. A missing customer, sorting
 * record, SKU, warehouse or sales item makes CreateDelivery throw, and CreadeDownloadBill stores
 * that message in the log's ExceptionMsg.
 */
namespace ECApi.YonYou.Synch
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using ECApi.Base;
    using ECApi.Base.SqlEntity;
    using ECApi.YonYou.Entities.Response;
    using Newtonsoft.Json;
    using ECApi.YonYou.Utilities;
    using ECApi.YonYou.Entities.Request;
    using ComradeSoft.SqlClient;
    using ComradeSoft.Common;

    /// <summary>
    /// CreadeDownloadBill falls back to objJson when objData is null, so a bill can also be created
    /// from stored JSON alone and not only from a live download.
    /// </summary>
    public class WareDelivery : ISynch, ICreadeDownloadBill
    {
        /// <summary>
        /// Returns IsSuccess true even when some lists fail; a failed list shows up as a row with
        /// billType "ErrorBill" and the error text in the billId column. BillData is added only
        /// when the API returned at least one list.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            try
            {
                // Same three columns as the table CreadeDownloadBill returns, so its rows can be
                // copied field by field below.
                DataTable resultTable = new DataTable();
                resultTable.Columns.Add("yBillId", typeof(string));
                resultTable.Columns.Add("billType", typeof(string));
                resultTable.Columns.Add("billId", typeof(string));

                SynchResult result = new SynchResult();
                result.IsSuccess = true;

                GetDispatchlistRequest postData = new GetDispatchlistRequest();
                postData.BranchId = synchDownload.BranchId;

                // Without a BillId key, cdlcode stays null, and so does BillId on the next line.
                if (synchDownload.ContainsKey("BillId"))
                    postData.cdlcode = synchDownload.GetWhereItem_String("BillId");

                postData.BillId = postData.cdlcode;
                List<GetDispatchlistResponse> resultList = RequestUtility.JsonGetData<GetDispatchlistResponse>(postData);

                if (resultList != null && resultList.Count > 0)
                {
                    foreach (GetDispatchlistResponse response in resultList)
                    {
                        // Sums the shipped quantity over all lines: lines of 0 and 0 give 0 and
                        // the list is skipped, while 0 and 3 give 3 and it goes on. Lines of 2 and
                        // -2 also sum to 0 and are skipped. CreateDelivery still drops the
                        // individual zero lines.
                        decimal fOutQuantitySum = response.dtllist.Sum(p => p.fOutQuantity);

                        //判断发货数量大于0
                        if (fOutQuantitySum == 0M)
                        {
                            //发货数量为0的单据不执行生成
                            continue;
                        }

                        // Passes the parsed response as objData, so CreadeDownloadBill does not
                        // deserialize JSON again.
                        DBillData billData = new DBillData();
                        billData.BranchId = synchDownload.BranchId;
                        billData.objData = response;
                        SynchResult billResult = CreadeDownloadBill(billData);

                        if (billResult.IsSuccess)
                        {
                            // The "already operated" path in CreadeDownloadBill returns success
                            // without adding BillData, so null and empty tables are both checked
                            // here.
                            DataTable billTable = billResult.GetData<DataTable>("BillData");
                            if (billTable != null && billTable.Rows.Count > 0)
                            {
                                foreach (DataRow drItem in billTable.Rows)
                                {
                                    resultTable.Rows.Add(drItem["yBillId"], drItem["billType"], drItem["billId"]);
                                }
                            }
                        }
                        else
                        {
                            // Error rows use cdlcode as yBillId, whereas successful rows carry the
                            // list id.
                            resultTable.Rows.Add(response.cdlcode, "ErrorBill", billResult.errorDesc);
                        }
                    }

                    result.AddDatas(new { IsCache = false, BillData = resultTable });
                }

                return result;
            }
            catch (Exception ex)
            {
                // Per-list failures are already caught inside CreadeDownloadBill, so this mainly
                // sees request or summing failures; it logs them and rethrows to the caller.
                Log.Instance.WriteLog("单据信息", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Ends in one of five ways. Parse failure returns false. An already finished log returns
        /// success with code set and no table. An existing delivery marks the log done and returns
        /// its id. A new delivery is created and its id returned. Any exception returns false with
        /// the message.
        /// </summary>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            DataTable resultTable = new DataTable();
            resultTable.Columns.Add("yBillId", typeof(string));
            resultTable.Columns.Add("billType", typeof(string));
            resultTable.Columns.Add("billId", typeof(string));

            SynchResult result = new SynchResult();

            GetDispatchlistResponse dispatchlistItem = null;
            try
            {
                if (billData.objData != null)
                {
                    // If objData is some other type, the as-cast yields null and the parse-failure
                    // branch below handles it.
                    dispatchlistItem = (billData.objData as GetDispatchlistResponse);
                }
                else
                {
                    dispatchlistItem = JsonConvert.DeserializeObject<GetDispatchlistResponse>(billData.objJson);
                }

                // Fills objJson from the object when it is empty, so the failure log below has a
                // body to store.
                if (string.IsNullOrWhiteSpace(billData.objJson))
                    billData.objJson = JsonConvert.SerializeObject(dispatchlistItem);

                if (dispatchlistItem != null)
                    dispatchlistItem.BranchId = billData.BranchId;

                // A null item or a null id counts as a parse failure. The raw body is logged under
                // a timestamp ModuleCode only when billData.ModuleCode is empty.
                if ((object)dispatchlistItem == null || dispatchlistItem.id == null)
                {
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        var downloadLog = new GYAPIBillDownloadLog()
                        {
                            ModuleId = "WareDelivery",
                            ModuleCode = DateTime.Now.ToString("yyyyMMddHHmmsss"),
                            ModuleBody = billData.objJson,
                            DownloadTime = DateTime.Now,
                            PlatformType = EcPlatformType.用友.ToString()
                        };
                        EntityHelper.InsertByEntity(downloadLog);
                    }
                    result.IsSuccess = false;
                    result.errorDesc = "数据解析失败";

                    return result;
                }
                #region 判断单据是否已经存在
                // The first time an id is seen, a log row is inserted; every later UpdateEntity
                // call relies on that row to match ModuleId and ModuleCode.
                var downloadBill = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>
                                     ("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                                    new { ModuleId = "WareDelivery", ModuleCode = dispatchlistItem.id }, null);
                if (downloadBill == null)
                {
                    downloadBill = new GYAPIBillDownloadLog()
                    {
                        ModuleId = "WareDelivery",
                        ModuleCode = dispatchlistItem.id,
                        ModuleBody = JsonConvert.SerializeObject(billData.objData),
                        DownloadTime = DateTime.Now,
                        PlatformType = EcPlatformType.用友.ToString()
                    };
                    EntityHelper.InsertByEntity(downloadBill);

                }
                // IsSuccee true means an earlier run already handled this list completely, so
                // nothing is recreated.
                if (downloadBill.IsSuccee)
                {//单据已下载并且执行 无需重复执行
                    result.code = dispatchlistItem.id;
                    result.IsSuccess = true;
                    result.errorDesc = "单据已操作";
                    return result;
                }//部分生成过单据 检查
                // A delivery whose ManualNo equals the list id means an earlier run created it but
                // left the log unfinished. The log is marked done and that DeliveryID is reported,
                // so no duplicate is made.
                var existingDelivery = EntityHelper.GetEntityByWhere_NoLock<ErpDelivery>
                                        ("WHERE ManualNo = @ManualNo", new { ManualNo = dispatchlistItem.id }, null);
                if (existingDelivery != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = true,
                        BillType = "ErpDelivery",
                        BillSummary = "仓库出货单",
                        BillId = existingDelivery.DeliveryID,
                        ExceptionMsg = ""
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                        new { ModuleId = "WareDelivery", ModuleCode = dispatchlistItem.id });

                    result.IsSuccess = true;
                    result.errorDesc = "单据已生成，请检查数据";
                    resultTable.Rows.Add(dispatchlistItem.id, "ErpDelivery", existingDelivery.DeliveryID);
                    result.AddDatas(new { BillData = resultTable });
                    return result;
                }
                #endregion

                // Returns the newly numbered DeliveryID; any lookup failure inside jumps to the
                // catch below.
                var createResultId = CreateDelivery(dispatchlistItem, billData.BranchId );
                resultTable.Rows.Add(dispatchlistItem.id, "ErpDelivery", createResultId);

                string billIds = resultTable.Comrade_Join("billId", ",");
                //执行成功的单据 更新日志
                EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                {
                    IsSuccee = false,
                    BillType = "ErpDelivery",
                    BillSummary = "仓库出货单",
                    BillId = billIds,
                    ExceptionMsg = "单据已生成，未审结"
                }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                     new { ModuleId = "WareDelivery", ModuleCode = dispatchlistItem.id });


                result.IsSuccess = true;
                result.errorDesc = "操作成功";
                result.AddDatas(new { BillData = resultTable });
                return result;

            }
            catch (Exception ex)
            {
                // Exceptions become a failed result instead of propagating, so Download can record
                // them as ErrorBill rows and carry on with the next list.
                result.IsSuccess = false;
                result.errorDesc = ex.Message;

                // Only a parsed item has an id to match the log row on; a deserialize failure
                // leaves dispatchlistItem null and updates nothing.
                if (dispatchlistItem != null)
                {
                    //执行错误的单据 更新日志
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = false,
                        ExceptionMsg = ex.Message
                    },
                   "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                   new { ModuleId = "WareDelivery", ModuleCode = dispatchlistItem.id });
                }
                return result;
            }
        }

        //发货仓库保持固定 不创建新的

        private string CreateDelivery(GetDispatchlistResponse dispatchlistItem, long branchId)
        {
            // The customer is found in two steps: ccuscode selects the settlement account, whose
            // AccountId then selects the ErpCustomer.
            var currentAccount = EntityHelper.GetEntityByField<ErpFnSettlementAccount>("AccountCode", dispatchlistItem.ccuscode);
            var currentCustomer = EntityHelper.GetEntityByField<ErpCustomer>("AccountId", currentAccount.AccountId);
            if ((object)currentCustomer == null)
                throw new Exception("找不到对应的发货店铺:" + dispatchlistItem.ccuscode);

            // Optional sales item from cstcode; the loop below replaces it with the first kept
            // line's citemcode item.
            var currentMeasures = EntityHelper.GetEntityByField<ErpBaseSalesItem>("SalesItemCode", dispatchlistItem.cstcode);

            // One branch-scoped number serves as the header id and as the seed for every goods
            // line id.
            var deliveryId = SingletonUtils.GetInstance().GetNo("ErpDelivery", branchId);
            #region 创建主表
            var targetFormInfo = new ErpDelivery();
            targetFormInfo.DeliveryID = deliveryId;
            targetFormInfo.ManualNo = dispatchlistItem.id;
            targetFormInfo.DeliveryDate = dispatchlistItem.ddate.ToDateNoNull();
            targetFormInfo.CustomerId = currentCustomer.CustomerId;
            if (currentMeasures != null)
                targetFormInfo.SalesItemId = currentMeasures.SalesItemId;


            // Takes one non-empty OrderID from ErpSortingGoods for the sorting whose id equals
            // cdlcode; every goods line below shares it.
            var orderIdSql = "SELECT OrderID FROM ErpSortingGoods WHERE SortingID = @SortingID AND ISNULL(OrderID,'') <> ''";
            var orderId = new SQLHelper().ExecuteScalar_String(orderIdSql, new { SortingID = dispatchlistItem.cdlcode });

            // Each new delivery starts unsubmitted at workflow node StartNode1, not completed,
            // with user id 0 as creator and updater.
            targetFormInfo.ReceiptBillId = "用友出货单生成";
            targetFormInfo.BillSource = "电商";
            targetFormInfo.CodingCode = "StartNode1";
            targetFormInfo.CodingCodeText = "未提交";
            targetFormInfo.IsCompleted = false;
            targetFormInfo.BranchId = branchId;
            // The approval workflow is looked up by name for this branch.
            targetFormInfo.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("出货单审核", branchId).WorkflowId;
            targetFormInfo.CreateTime = DateTime.Now;
            targetFormInfo.CreateUserId = 0;
            targetFormInfo.CreateUserName = "用友下载";
            targetFormInfo.UpdateTime = DateTime.Now;
            targetFormInfo.UpdateUserId = 0;
            targetFormInfo.UpdateUserName = "用友下载";
            #endregion
            #region 创建从表
            // The sorting record supplies OrderType and OrderTypeText for every line; if it is
            // missing, the method throws before anything is inserted.
            var currentSort = EntityHelper.GetEntityByField<ErpSorting>("SortingID", dispatchlistItem.cdlcode);
            if (currentSort == null)
                throw new Exception("找不到对应的原单信息");

            List<ErpDeliveryGoods> deliveryGoodsList = new List<ErpDeliveryGoods>();

            GYAPIWarehouse currentWarehouse = null;
            ErpBaseSalesItem currentBusiness = null;

            // Counts only kept lines, so goods ids stay consecutive: lines with quantities 2, 0
            // and 5 get indexes 1 and 2.
            int inItemsIndex = 1;
            foreach (var item in dispatchlistItem.dtllist)
            {
                if (item.fOutQuantity.ToDecimal() == 0M)
                    continue;

                var goodsInfo = SynchUtility.GetGoodsSku(item.cinvcode);
                // Filters the SKU table with a DataTable filter expression. Single quotes are
                // doubled, so a code O'B becomes 'O''B' in the filter. A null cinvcode becomes an
                // empty string. The first matching row is used.
                var skuList = goodsInfo.Select("GoodsNo = '" + (item.cinvcode ?? "").Replace("'", "''") + "'");
                if (skuList.Count() == 0)
                    throw new Exception("找不到默认SKU" + item.cinvcode);

                var currentSku = skuList[0];

                var deliveryGoods = currentSku.Comrade_ToObject<ErpDeliveryGoods>();

                // The warehouse is taken from the first kept line only; cwhcode on later lines is
                // not consulted.
                if (currentWarehouse == null)
                {
                    currentWarehouse =
                        EntityHelper.GetEntityByField<GYAPIWarehouse>("GYCode", item.cwhcode);
                    if (currentWarehouse == null)
                        throw new Exception("找不到对应的发货仓库:" + item.cwhcode);
                    targetFormInfo.WarehouseId = currentWarehouse.WarehouseId;
                }
                // Same first-line rule for the sales item, which overrides any item found from
                // cstcode above.
                if (currentBusiness == null)
                {
                    currentBusiness =
                    EntityHelper.GetEntityByField<ErpBaseSalesItem>("SalesItemCode", item.citemcode);
                    if (currentBusiness == null)
                        throw new Exception("找不到对应的销售项目:" + item.citemcode);
                    targetFormInfo.SalesItemId = currentBusiness.SalesItemId;
                }

                deliveryGoods.OrderID = orderId;
                deliveryGoods.SortingID = dispatchlistItem.cdlcode;
                deliveryGoods.OrderType = currentSort.OrderType;
                deliveryGoods.OrderTypeText = currentSort.OrderTypeText;
                deliveryGoods.Quantity = item.fOutQuantity.ToDecimal();
                deliveryGoods.UnitPrice = currentSku["UnitPrice"].ToDecimal();//原单价
                deliveryGoods.Price = item.iquotedprice.ToDecimal();//折扣价
                // The discount is quoted price divided by list price, e.g. 80 / 100 = 0.8. A zero
                // UnitPrice leaves it as read from the SKU.
                if (deliveryGoods.UnitPrice != 0M)
                    deliveryGoods.Discount = (deliveryGoods.Price / deliveryGoods.UnitPrice).ToDecimal();

                // Lines are tied to the header through deliveryId, and each gets an id built from
                // deliveryId and its index.
                deliveryGoods.DeliveryID = deliveryId;
                deliveryGoods.DeliveryGoodsID = ECApiUtils.GetBillGoodsId(deliveryId, inItemsIndex);

                // Each goods line gets exactly one detail row, built from the same SKU row and
                // given the same shipped quantity.
                deliveryGoods.GoodsDetails = new List<ErpDeliveryGoodsDetail>();
                var detailItem = currentSku.Comrade_ToObject<ErpDeliveryGoodsDetail>();
                detailItem.Quantity = item.fOutQuantity.ToDecimal();
                detailItem.DeliveryGoodsID = deliveryGoods.DeliveryGoodsID;

                deliveryGoods.GoodsDetails.Add(detailItem);

                inItemsIndex++;
                deliveryGoodsList.Add(deliveryGoods);
            }

            targetFormInfo.Goodss = deliveryGoodsList;
            #endregion

            // The header and its Goodss list are inserted in one call at the end, so an exception
            // earlier in this method inserts no ErpDelivery.
            EntityHelper.InsertByEntity(targetFormInfo, true);
            return deliveryId;
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            // Deliveries are only downloaded; uploading is not supported.
            throw new NotSupportedException();
        }
    }
}
