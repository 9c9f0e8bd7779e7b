/*
 * Turns return orders fetched from a remote order service into local return bills, and keeps a
 * download log so each order is handled once. Download builds a paged, filtered list request,
 * posts it, and passes each returned item with status 10 to CreadeDownloadBill. It then merges the
 * rows each call reports into one result table. CreadeDownloadBill parses one return order and
 * looks up or creates its GYAPIBillDownloadLog row, keyed by ModuleId "TradeReturn" and the return
 * order number. It then refreshes prices, links to an existing bill, appends the number to a
 * matched ECReturn, or inserts a new GYAPIElectricityReturn with detail lines.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Pritalia.Entities.Request.OrderData;
using ECApi.Pritalia.Entities.Response.OrderData;
using ECApi.Pritalia.Utilities;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// Implements both the sync contract and single-bill creation, so one order can be processed
    /// alone or as part of a downloaded page.
    /// </summary>
    public class TradeReturn : ISynch, ICreadeDownloadBill
    {
        /// <summary>
        /// The result's BillData table holds one row per bill touched, but the already-processed
        /// path attaches no table, so callers must allow BillData to be missing.
        /// </summary>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            //这里要返回字典
            DataTable dTable = new DataTable();
            // The columns are source order number, bill type and bill id, and Download copies rows
            // by these exact names.
            dTable.Columns.Add("yBillId", typeof(string));
            dTable.Columns.Add("billType", typeof(string));
            dTable.Columns.Add("billId", typeof(string));
            StringBuilder strSql = new StringBuilder();
            SynchResult synchResult = new SynchResult();
            ReturnListGetItem returnInfo = null;
            try
            {
                // An object already parsed by Download takes precedence, and objJson is only
                // deserialized when objData is null; if objData is some other type, the as cast
                // gives null and leads into the parse-failure branch.
                if (billData.objData != null)
                    returnInfo = billData.objData as ReturnListGetItem;
                else
                    returnInfo = JsonConvert.DeserializeObject<ReturnListGetItem>(billData.objJson);
                if (returnInfo == null)
                {
                    // A failure log row is written only when the caller passed no ModuleCode; with
                    // no order number available, the current timestamp serves as its key.
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        GYAPIBillDownloadLog billDownloadLog = new GYAPIBillDownloadLog();
                        billDownloadLog.ModuleId = "TradeReturn";
                        billDownloadLog.ModuleCode = DateTime.Now.ToString("yyyyMMddHHmmsss");
                        billDownloadLog.ModuleBody = JsonConvert.SerializeObject(returnInfo);
                        billDownloadLog.DownloadTime = DateTime.Now;
                        billDownloadLog.PlatformType = EcPlatformType.百胜E3.ToString();
                        EntityHelper.InsertByEntity(billDownloadLog);
                    }
                    synchResult.IsSuccess = false;
                    synchResult.errorDesc = "数据解析失败";
                    return synchResult;
                }

                // This log row is the record that prevents double processing. It is created the
                // first time an order is seen, before any bill work, so the later updates and the
                // catch block always have a row to change.
                GYAPIBillDownloadLog billDownloadLogResult = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new
                {
                    ModuleId = "TradeReturn",
                    ModuleCode = returnInfo.return_order_sn
                });
                if (billDownloadLogResult == null)
                {
                    billDownloadLogResult = new GYAPIBillDownloadLog();
                    billDownloadLogResult.ModuleId = "TradeReturn";
                    billDownloadLogResult.ModuleCode = returnInfo.return_order_sn;
                    billDownloadLogResult.ModuleBody = JsonConvert.SerializeObject(returnInfo);
                    billDownloadLogResult.DownloadTime = DateTime.Now;
                    billDownloadLogResult.PlatformType = EcPlatformType.百胜E3.ToString();
                    EntityHelper.InsertByEntity(billDownloadLogResult);
                }
                // A row already marked successful means the bill exists. Only item prices are
                // re-synced from share_price, matched per SKU, and the result gets no BillData
                // table.
                if (billDownloadLogResult.IsSuccee)
                {
                    foreach (ReturnListGetItemDetail itemDetailInfo in returnInfo.orderDetailGets)
                    {
                        new SQLHelper().ExecuteNonQuery("UPDATE GYAPIElectricityReturnItem SET price = @price WHERE code = @code AND sku_code = @sku_code", new
                        {
                            price = DataConverter.ToDecimal(itemDetailInfo.share_price),
                            code = returnInfo.return_order_sn,
                            sku_code = itemDetailInfo.sku
                        });
                    }
                    synchResult.code = returnInfo.return_order_sn;
                    synchResult.IsSuccess = true;
                    synchResult.errorDesc = "单据已操作";
                    return synchResult;
                }
                // A bill can exist while its log row is not yet marked successful; in that case
                // the log is repaired instead of inserting a duplicate bill.
                GYAPIElectricityReturn retBillInfo = EntityHelper.GetEntityByWhere_NoLock<GYAPIElectricityReturn>("WHERE code = @code", new
                {
                    ModuleId = "TradeReturn",
                    code = returnInfo.return_order_sn
                });
                if (retBillInfo != null)
                {
                    // The create and approve dates move to last_update only when the order carries
                    // one; otherwise the stored dates stay as they are.
                    if (returnInfo.last_update.HasValue)
                    {
                        string _strsqldate = "UPDATE GYAPIElectricityReturn SET create_date = @create_date,approve_date = @create_date WHERE code = @code";
                        new SQLHelper().ExecuteNonQuery(_strsqldate, new
                        {
                            create_date = returnInfo.last_update,
                            code = returnInfo.return_order_sn
                        });
                    }
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = true,
                        BillType = "GYAPIElectricityReturn",
                        BillSummary = "电商退货单",
                        BillId = retBillInfo.code,
                        ExceptionMsg = ""
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new
                    {
                        ModuleId = "TradeReturn",
                        ModuleCode = returnInfo.return_order_sn
                    });
                    dTable.Rows.Add(returnInfo.return_order_sn, "GYAPIElectricityReturn", retBillInfo.code);
                    synchResult.IsSuccess = true;
                    synchResult.errorDesc = "单据已生成，请检查数据";
                    synchResult.AddDatas(new
                    {
                        BillData = dTable
                    });
                    return synchResult;
                }
                //退货单由于涉及要退款 如果是退款后退货的话那么就不能在作为退货单导入
                //目前已退款的情况下就在原有退货单增加百胜退货单号
                if (!string.IsNullOrWhiteSpace(returnInfo.refund_deal_code))
                {
                    strSql.Length = 0;
                    strSql.AppendLine("SELECT A.ReturnId");
                    strSql.AppendLine("FROM dbo.ECReturn A");
                    strSql.AppendLine("JOIN dbo.ECReturnDetail B ON B.ReturnId = A.ReturnId");
                    strSql.AppendLine("JOIN dbo.ErpGoods C ON C.GoodsId = B.GoodsId");
                    strSql.AppendLine("WHERE A.TradeId = @TradeId AND C.GoodsNo = @GoodsNo");
                    // The refund's trade id plus the first detail line's goods number select an
                    // existing ECReturn. Only that first line is matched, and an empty
                    // orderDetailGets makes the indexer throw into the catch block.
                    string returnId = new SQLHelper().ExecuteScalar_String(strSql.ToString(), new
                    {
                        TradeId = returnInfo.refund_deal_code,
                        GoodsNo = returnInfo.orderDetailGets[0].goods_sn
                    });
                    // A blank result means no match, so control falls through to creating a new
                    // bill. On a match, ISNULL turns a null Remark into an empty string before the
                    // comma, label and order number are appended.
                    if (!string.IsNullOrWhiteSpace(returnId))
                    {
                        //退货流程会依赖退款流程
                        new SQLHelper().ExecuteNonQuery("UPDATE ECReturn SET Remark = ISNULL(Remark,'') + ',退货单号:' + @ReturnOrderSn WHERE ReturnId = @ReturnId", new
                        {
                            ReturnOrderSn = returnInfo.return_order_sn,
                            ReturnId = returnId
                        });
                        // The log records ECReturn as the bill type and the ReturnId as its id, so
                        // this result row points at the refund-side bill rather than a
                        // GYAPIElectricityReturn.
                        EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                        {
                            IsSuccee = true,
                            BillType = "ECReturn",
                            BillSummary = "网售退货单",
                            BillId = returnId,
                            ExceptionMsg = "单据已生成，未审结"
                        }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new
                        {
                            ModuleId = "TradeReturn",
                            ModuleCode = returnInfo.return_order_sn
                        });
                        dTable.Rows.Add(returnInfo.return_order_sn, "ECReturn", returnId);
                        synchResult.IsSuccess = true;
                        synchResult.errorDesc = "单据已生成";
                        synchResult.AddDatas(new
                        {
                            BillData = dTable
                        });
                        return synchResult;
                    }
                }
                // No bill exists under this code, so a new header is built from the return order's
                // fields.
                retBillInfo = new GYAPIElectricityReturn();
                retBillInfo.code = returnInfo.return_order_sn;
                // Falls back to the current time when last_update is null, and the approve and
                // receive dates copy the same value so all three agree.
                retBillInfo.create_date = returnInfo.last_update == null ? DateTime.Now : returnInfo.last_update;
                retBillInfo.approve_date = retBillInfo.create_date;
                retBillInfo.receive_date = retBillInfo.create_date;
                retBillInfo.platform_code = returnInfo.refund_deal_code;
                retBillInfo.express_code = returnInfo.return_shipping_code;
                retBillInfo.express_num = returnInfo.return_shipping_sn;
                retBillInfo.shop_code = returnInfo.sd_code;
                retBillInfo.warehousein_code = returnInfo.fhck;
                retBillInfo.PlatformType = "百胜E3";
                retBillInfo.Receiver_addr = returnInfo.receiver_addr;
                retBillInfo.TradeFrom = returnInfo.lylx;
                List<GYAPIElectricityReturnItem> lstDetail = new List<GYAPIElectricityReturnItem>();
                foreach (ReturnListGetItemDetail itemDetailInfo in returnInfo.orderDetailGets)
                {
                    GYAPIElectricityReturnItem itemDetail = new GYAPIElectricityReturnItem();
                    itemDetail.code = retBillInfo.code;
                    itemDetail.sku_code = itemDetailInfo.sku;
                    itemDetail.item_code = itemDetailInfo.goods_sn;
                    itemDetail.qty = DataConverter.ToInt(itemDetailInfo.goods_number);
                    itemDetail.real_in = DataConverter.ToInt(itemDetailInfo.goods_number_return_sj);
                    itemDetail.price = DataConverter.ToDecimal(itemDetailInfo.share_price);
                    itemDetail.item_sku_id = itemDetailInfo.barcode;
                    // Amount comes from the converted values, for example qty 2 and price 39.50
                    // give 79.00; real_in plays no part in it.
                    itemDetail.amount = itemDetail.qty * itemDetail.price;
                    lstDetail.Add(itemDetail);
                }
                retBillInfo.Details = lstDetail;
                // The header is inserted with Details attached. The log is marked successful only
                // after this call returns, so a throw here leaves the log marked failed by the
                // catch block.
                EntityHelper.InsertByEntity(retBillInfo, true);
                EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                {
                    IsSuccee = true,
                    BillType = "GYAPIElectricityReturn",
                    BillSummary = "电商退货单",
                    BillId = retBillInfo.code,
                    ExceptionMsg = ""
                }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new
                {
                    ModuleId = "TradeReturn",
                    ModuleCode = returnInfo.return_order_sn
                });
                dTable.Rows.Add(returnInfo.return_order_sn, "GYAPIElectricityReturn", retBillInfo.code);
                synchResult.IsSuccess = true;
                synchResult.errorDesc = "操作成功";
                // Code is set here and on the already-processed path, but not on either linking
                // path.
                synchResult.code = retBillInfo.code;
                synchResult.AddDatas(new
                {
                    BillData = dTable
                });
                return synchResult;
            }
            catch (Exception ex)
            {
                // Any exception becomes a failed result carrying its message. The log row is
                // marked failed only when the order was parsed, because its number is the row key.
                synchResult.IsSuccess = false;
                synchResult.errorDesc = ex.Message;
                if (returnInfo != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = false,
                        ExceptionMsg = ex.Message
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new
                    {
                        ModuleId = "TradeReturn",
                        ModuleCode = returnInfo.return_order_sn
                    });
                }
                // The exception is also written to the application log under the TradeReturn tag.
                Log.Instance.WriteLog("TradeReturn", ex);
                return synchResult;
            }
        }


        /// <summary>
        /// Fetches one page of return orders and adds hasMore and a combined BillData table to the
        /// result; a failed request returns the failed result without either.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            //需要返回字典
            DataTable dTable = new DataTable();
            dTable.Columns.Add("yBillId", typeof(string));
            dTable.Columns.Add("billType", typeof(string));
            dTable.Columns.Add("billId", typeof(string));
            // Paging and branch come straight from the caller, and each optional filter is copied
            // only when its key is present.
            ReturnListGetRequest listGetRequest = new ReturnListGetRequest();
            listGetRequest.pageNo = synchDownload.PageIndex;
            listGetRequest.pageSize = synchDownload.PageSize;
            listGetRequest.BranchId = synchDownload.BranchId;
            //判断提交参数并统一格式为对象提交
            if (synchDownload.ContainsKey("BeginModifiedTime"))
                listGetRequest.startModified = synchDownload.GetWhereItem_Date("BeginModifiedTime", null);
            if (synchDownload.ContainsKey("EndModifiedTime"))
                listGetRequest.endModified = synchDownload.GetWhereItem_Date("EndModifiedTime", null);
            if (synchDownload.ContainsKey("BillId"))
                listGetRequest.return_order_sn = synchDownload.GetWhereItem_String("BillId", "");
            if (synchDownload.ContainsKey("WarehouseCode"))
                listGetRequest.outer_code = synchDownload.GetWhereItem_String("WarehouseCode", "");
            // The request asks for status 10 and the loop below skips any other status, so only
            // that status is ever turned into bills.
            listGetRequest.return_order_status = 10;
            listGetRequest.Fields = "return_order_status";
            SynchResult synchResult = listGetRequest.PostGetJson();
            if (synchResult.IsSuccess)
            {
                ReturnListGetResponse getResponse = synchResult.GetData<ReturnListGetResponse>();
                bool hasMore = true;
                // hasMore turns false once the pages read exceed the total. For example, page 3 of
                // size 50 against 120 results gives 150 > 120, while page 2 gives 100 and stays
                // true.
                if (getResponse.page.pageNo * getResponse.page.pageSize > getResponse.page.totalResult) hasMore = false;
                foreach (ReturnListGetItem returnInfo in getResponse.orderListGets)
                {
                    if (returnInfo.return_order_status != 10) continue;
                    DBillData dbillData = new DBillData();
                    dbillData.BranchId = synchDownload.BranchId;
                    // Only objData is filled here, so CreadeDownloadBill skips JSON parsing and
                    // uses this object directly.
                    dbillData.objData = returnInfo;
                    //把取出来的作成退货单
                    SynchResult billResult = CreadeDownloadBill(dbillData);
                    // A failure adds an ErrorBill row whose billId column holds the error text
                    // instead of an id, so one bad order does not stop the rest of the page.
                    if (billResult.IsSuccess)
                    {
                        // The already-processed path returns no BillData, hence the null and empty
                        // checks before copying rows.
                        DataTable billData = billResult.GetData<DataTable>("BillData");
                        //保存当前批次生成的退货单
                        if (billData != null && billData.Rows.Count > 0)
                        {
                            foreach (DataRow row in billData.Rows)
                            {
                                dTable.Rows.Add(row["yBillId"], row["billType"], row["billId"]);
                            }
                        }
                    }
                    else
                    {
                        //在结果集中返回错误信息
                        dTable.Rows.Add(returnInfo.return_order_sn, "ErrorBill", billResult.errorDesc);
                    }
                }
                synchResult.AddDatas(new
                {
                    hasMore = hasMore,
                    BillData = dTable
                });
            }
            return synchResult;
        }

        /// <summary>
        /// Uploading return bills is not implemented, and this method always throws
        /// NotSupportedException.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            throw new NotSupportedException();
        }
    }
}
