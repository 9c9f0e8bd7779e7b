/*
 * Moves wholesale delivery bills between this system and the remote platform. Download requests
 * one page of remote bills, keeps those whose customer code belongs to the branch, and hands each
 * to CreadeDownloadBill. CreadeDownloadBill dedupes through a GYAPIBillDownloadLog row keyed by
 * ModuleId "WareDelivery" and the bill number, then either reports an existing ErpDelivery or
 * builds one through CreateDelivery. Each outcome becomes a yBillId, billType, billId row, and
 * Download collects these into the table it returns with a hasNext flag. Upload goes the other way
 * and posts a local delivery as a PfxhdAddRequest.
 */
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.Pritalia.Entities.Request.GoodsData;
using ECApi.Pritalia.Entities.Request.StockData;
using ECApi.Pritalia.Entities.Response.BasicData;
using ECApi.Pritalia.Entities.Response.StockData;
using ECApi.Pritalia.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;

namespace ECApi.Pritalia.Synch
{
    public class WareDelivery : ISynch, ICreadeDownloadBill
    {
        /// <summary>
        /// Converts one remote bill into a local delivery and returns a one-row BillData table
        /// mapping the remote number to the local DeliveryID. The log row's IsSuccee flag and a
        /// ManualNo lookup make a repeated call return early instead of creating a second delivery.
        /// </summary>
        public SynchResult CreadeDownloadBill(ECApi.Base.DBillData billData)
        {
            // Same three columns as the table Download builds, so Download can copy these rows
            // straight across.
            DataTable FBillTable = new DataTable();
            FBillTable.Columns.Add("yBillId", typeof(string));
            FBillTable.Columns.Add("billType", typeof(string));
            FBillTable.Columns.Add("billId", typeof(string));


            SynchResult synchResult = new SynchResult();
            PfxhdListItem pfxhdListItem = null;
            try
            {
                // A ready object, as Download passes, takes precedence; objJson is only parsed
                // when no object is given.
                if (billData.objData != null)
                    pfxhdListItem = billData.objData as PfxhdListItem;
                else
                    pfxhdListItem = JsonConvert.DeserializeObject<PfxhdListItem>(billData.objJson);

                // Serializing back fills objJson, so the log entries written below store a JSON
                // body even when the bill arrived as an object.
                if (string.IsNullOrWhiteSpace(billData.objJson))
                    billData.objJson = JsonConvert.SerializeObject(pfxhdListItem);

                // Without a bill number there is no log key, so the unparsed body is logged under
                // a timestamp code instead, and only when the caller gave no ModuleCode.
                if (pfxhdListItem == null || pfxhdListItem.djbh == null)
                {
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        GYAPIBillDownloadLog gyapiBillDownloadLog1 = new GYAPIBillDownloadLog();
                        gyapiBillDownloadLog1.ModuleId = "WareDelivery";
                        gyapiBillDownloadLog1.ModuleCode = DateTime.Now.ToString("yyyyMMddHHmmsss");
                        gyapiBillDownloadLog1.ModuleBody = billData.objJson;
                        gyapiBillDownloadLog1.DownloadTime = DateTime.Now;
                        gyapiBillDownloadLog1.PlatformType = EcPlatformType.百胜E3.ToString();
                        EntityHelper.InsertByEntity(gyapiBillDownloadLog1);
                    }
                    synchResult.IsSuccess = false;
                    synchResult.errorDesc = "数据解析失败";
                    return synchResult;
                }

                // The log row is created on first sight; later steps and the catch block update it
                // by the same ModuleId and ModuleCode pair.
                GYAPIBillDownloadLog gyapiBillDownloadLog = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new
                {
                    ModuleId = "WareDelivery",
                    ModuleCode = pfxhdListItem.djbh
                }, null);
                if (gyapiBillDownloadLog == null)
                {
                    gyapiBillDownloadLog = new GYAPIBillDownloadLog();
                    gyapiBillDownloadLog.ModuleId = "WareDelivery";
                    gyapiBillDownloadLog.ModuleCode = pfxhdListItem.djbh;
                    gyapiBillDownloadLog.ModuleBody = billData.objJson;
                    gyapiBillDownloadLog.DownloadTime = DateTime.Now;
                    gyapiBillDownloadLog.PlatformType = EcPlatformType.百胜E3.ToString();
                    EntityHelper.InsertByEntity(gyapiBillDownloadLog);
                }
                // A log already marked successful means the bill was fully handled, so success is
                // returned with no BillData table.
                if (gyapiBillDownloadLog.IsSuccee)
                {
                    synchResult.code = pfxhdListItem.djbh;
                    synchResult.IsSuccess = true;
                    synchResult.errorDesc = "单据已操作";
                    return synchResult;
                }

                // A delivery whose ManualNo equals the remote bill number counts as already
                // created. A successful first run leaves IsSuccee false, so the next download of
                // the same bill arrives here and marks the log successful with the found
                // DeliveryID.
                ErpDelivery existingDelivery = EntityHelper.GetEntityByWhere_NoLock<ErpDelivery>("WHERE ManualNo = @ManualNo", new
                {
                    ManualNo = pfxhdListItem.djbh
                }, null);
                if (existingDelivery != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = true,
                        BillType = "ErpDelivery",
                        BillSummary = "仓库出货单",
                        BillId = existingDelivery.DeliveryID,
                        ExceptionMsg = ""
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new
                    {
                        ModuleId = "WareDelivery",
                        ModuleCode = pfxhdListItem.djbh
                    }, null);
                    DateTime dateToTime = DataUtility.ToDateTime(pfxhdListItem.rq.Value);
                    synchResult.IsSuccess = true;
                    synchResult.errorDesc = "单据已生成，请检查数据";
                    FBillTable.Rows.Add(new object[]
                    {
                        pfxhdListItem.djbh,
                        "ErpDelivery",
                        existingDelivery.DeliveryID
                    });
                    synchResult.AddDatas(new
                    {
                        BillData = FBillTable
                    });
                    return synchResult;
                }
                // CreateDelivery throws when the customer, warehouse or a SKU cannot be matched;
                // the catch below turns that into a failed result and stores the message on the
                // log.
                string deliveryId = CreateDelivery(pfxhdListItem, billData.BranchId);
                FBillTable.Rows.Add(new object[]
                {
                    pfxhdListItem.djbh,
                    "ErpDelivery",
                    deliveryId
                });
                // FBillTable holds exactly one row at this point, so the joined value is just the
                // new DeliveryID.
                string BillIds = FBillTable.Comrade_Join("billId", ",");
                // IsSuccee stays false with a created-but-not-finished message, so the bill is not
                // yet treated as done; the next pass over it ends in the ManualNo branch above.
                EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                {
                    IsSuccee = false,
                    BillType = "ErpDelivery",
                    BillSummary = "仓库出货单",
                    BillId =BillIds,//平台生成的正式单据Id
                    ExceptionMsg = "单据已生成，未审结"
                }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new
                {
                    ModuleId = "WareDelivery",
                    ModuleCode = pfxhdListItem.djbh
                }, null);
                synchResult.IsSuccess = true;
                synchResult.errorDesc = "操作成功";
                synchResult.AddDatas(new
                {
                    BillData = FBillTable
                });
                return synchResult;
            }
            catch (Exception ex)
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = ex.Message;
                // The log is only updated when the bill object was obtained, so a failure while
                // deserializing leaves the log untouched.
                if (pfxhdListItem != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = false,
                        ExceptionMsg = ex.Message
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new
                    {
                        ModuleId = "WareDelivery",
                        ModuleCode = pfxhdListItem.djbh
                    }, null);
                }
                return synchResult;
            }
        }


        /// <summary>
        /// Builds an ErpDelivery with its goods rows and SKU-level detail rows from one remote
        /// bill, inserts it, and returns the number drawn from GetNo for ErpDelivery in this
        /// branch, which is also the DeliveryID.
        /// </summary>
        private string CreateDelivery(PfxhdListItem pfxhdListItem, long BranchId)
        {
            // Both remote codes are matched against the GyCode field; either one missing aborts
            // with an exception before anything is written.
            GYAPICustomer customer = EntityHelper.GetEntityByField<GYAPICustomer>("GyCode", pfxhdListItem.kh_code);
            GYAPIWarehouse warehouse = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", pfxhdListItem.ck_code);
            if (customer == null)
                throw new Exception("找不到对应的发货店铺：" + pfxhdListItem.kh_code);
            if (warehouse == null)
                throw new Exception("找不到对应的发货仓库：" + pfxhdListItem.ck_code);

            List<PfxhdDetailItem> mx_list = pfxhdListItem.mx_list;
            // All SKUs of the bill go into one comma-separated list, so goods info is fetched in a
            // single call scoped to the customer.
            string skuString = mx_list.Comrade_Join<PfxhdDetailItem>("sku", ",", true);
            DataTable dtGoods = ECApiUtils.GetGoodsInfoBySkus(skuString, customer.CustomerId);

            string No = SingletonUtils.GetInstance().GetNo("ErpDelivery", BranchId);

            ErpDelivery erpDelivery = new ErpDelivery();
            erpDelivery.DeliveryID = No;
            erpDelivery.ManualNo = pfxhdListItem.djbh;
            // rq must have a value, since Value on an empty rq throws and the caller reports the
            // message; only the date part is kept.
            erpDelivery.DeliveryDate = DataUtility.ToDateTime(pfxhdListItem.rq.Value).Date;
            erpDelivery.WarehouseId = warehouse.WarehouseId;
            erpDelivery.CustomerId = customer.CustomerId;
            erpDelivery.Remark = "E3批发销货单生成，销货单通知单号：" + pfxhdListItem.pftzd_djbh;
            erpDelivery.BillSource = "电商";
            // The delivery starts as an unsubmitted workflow node, tied to the branch's
            // delivery-approval workflow.
            erpDelivery.CodingCode = "StartNode1";
            erpDelivery.CodingCodeText = "未提交";
            erpDelivery.IsCompleted = false;
            erpDelivery.BranchId = BranchId;
            erpDelivery.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("出货单审核", BranchId).WorkflowId;
            erpDelivery.CreateTime = DateTime.Now;
            erpDelivery.CreateUserId = 0;
            erpDelivery.CreateUserName = "E3下载";
            erpDelivery.UpdateTime = DateTime.Now;
            erpDelivery.UpdateUserId = 0;
            erpDelivery.UpdateUserName = "E3下载";

            //表体
            List<ErpDeliveryGoods> Goodss = new List<ErpDeliveryGoods>();
            //索引
            int index = 1;
            // Remote lines are grouped by GoodsId. The first line of a goods item creates a goods
            // row, later lines of the same goods, such as another colour or size, add their
            // quantity to it, and every line also gets its own detail row.
            foreach (PfxhdDetailItem detailItem in mx_list)
            {
                // Single quotes are doubled so the SKU forms a valid DataTable filter literal, and
                // a null SKU searches for an empty code. A SKU with no goods info aborts the whole
                // bill.
                DataRow[] dataRows = dtGoods.Select("GYSku_code = '" + (detailItem.sku ?? "").Replace("'", "''") + "'");
                if (dataRows == null || dataRows.Length == 0)
                    throw new Exception("找不到SKU" + detailItem.sku + "对应商品信息");
                DataRow dataRow = dataRows[0];
                long GoodsId = DataConverter.ToLong(dataRow["GoodsId"], 0);
                long ColorId = DataConverter.ToLong(dataRow["ColorId"], 0);
                long SizeId = DataConverter.ToLong(dataRow["SizeId"], 0);
                long SpecId = DataConverter.ToLong(dataRow["SpecId"], 0);
                // The matched goods row is mapped onto a new goods entry; the remote line then
                // supplies the order type, the quantity and, for a new entry, the price.
                ErpDeliveryGoods goodsTemp = dataRow.Comrade_ToObject<ErpDeliveryGoods>();

                goodsTemp.OrderType = "ErpOrder_BU1";
                goodsTemp.OrderTypeText = "合同折扣";
                goodsTemp.Quantity = DataConverter.ToDecimal( detailItem.sl);

                // Lookup is by GoodsId, not SKU, so two SKUs of the same goods share one entry.
                ErpDeliveryGoods itemTemp = Goodss.Find(p => p.GoodsId == goodsTemp.GoodsId);
                if (itemTemp == null)
                {
                    // index counts goods rows from 1 and only advances for a new entry, so three
                    // lines over two goods give line indexes 1 and 2.
                    goodsTemp.DeliveryGoodsID = ECApiUtils.GetBillGoodsId(No, index);
                    // Only the first line's price is kept for a goods entry. Discount is price
                    // over list price, so dj 80 against UnitPrice 100 gives 0.8, and a zero list
                    // price yields a zero discount instead of a division by zero.
                    goodsTemp.Price = DataConverter.ToDecimal(detailItem.dj);
                    if (goodsTemp.UnitPrice == 0)
                        goodsTemp.Discount = 0;
                    else
                        goodsTemp.Discount = goodsTemp.Price / goodsTemp.UnitPrice;
                    if (goodsTemp.JUnitPrice == 0)
                        goodsTemp.JDiscount = 0;
                    else
                        goodsTemp.JDiscount = goodsTemp.Price / goodsTemp.JUnitPrice;
                    goodsTemp.GoodsDetails = new List<ErpDeliveryGoodsDetail>();
                    index++;
                    Goodss.Add(goodsTemp);
                }
                else
                {
                    // goodsTemp is switched to the existing entry, so the detail below attaches to
                    // it and takes its DeliveryGoodsID.
                    itemTemp.Quantity = goodsTemp.Quantity + itemTemp.Quantity;
                    goodsTemp = itemTemp;
                }
                ErpDeliveryGoodsDetail erpDeliveryGoodsDetail = dataRow.Comrade_ToObject<ErpDeliveryGoodsDetail>();
                // Each detail keeps its own line's quantity, so the details of one goods entry add
                // up to that entry's Quantity.
                erpDeliveryGoodsDetail.Quantity = DataConverter.ToDecimal(detailItem.sl);
                erpDeliveryGoodsDetail.DeliveryGoodsID = goodsTemp.DeliveryGoodsID;
                goodsTemp.GoodsDetails.Add(erpDeliveryGoodsDetail);
            }
            erpDelivery.Goodss = Goodss;
            // The insert runs only after every line has resolved, so a missing SKU earlier leaves
            // nothing saved.
            EntityHelper.InsertByEntity(erpDelivery, true);
            return No;
        }


        /// <summary>
        /// Fetches one page of remote delivery bills, with PageIndex and PageSize setting the
        /// window, and converts each qualifying bill.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            DataTable FBillTable = new DataTable();
            FBillTable.Columns.Add("yBillId", typeof(string));
            FBillTable.Columns.Add("billType", typeof(string));
            FBillTable.Columns.Add("billId", typeof(string));


            PfxhdListGetRequest pfxhdListGetRequest = new PfxhdListGetRequest();
            pfxhdListGetRequest.BranchId = synchDownload.BranchId;

            // Each filter is only sent when the caller supplied it; BillId narrows the query to
            // one remote bill number.
            if (synchDownload.ContainsKey("BeginModifiedTime"))
                pfxhdListGetRequest.rq_start = synchDownload.GetWhereItem_Date("BeginModifiedTime");
            if (synchDownload.ContainsKey("EndModifiedTime"))
                pfxhdListGetRequest.rq_end = synchDownload.GetWhereItem_Date("EndModifiedTime");
            if (synchDownload.ContainsKey("BillId"))
                pfxhdListGetRequest.djbh = synchDownload.GetWhereItem_String("BillId");

            // The customer code is fixed, so every request asks for the same remote customer
            // whatever the branch.
            pfxhdListGetRequest.kh_code = "CGE082";
            pfxhdListGetRequest.pageNo = synchDownload.PageIndex;
            pfxhdListGetRequest.pageSize = synchDownload.PageSize;

            // A failed request is returned unchanged, with no BillData and no hasNext.
            SynchResult synchResult = RequestUtility.PostGetJson(pfxhdListGetRequest);

            if (synchResult.IsSuccess)
            {
                List<string> listCustCode = DataUtility.GetGyCustomer(synchDownload.BranchId);
                PfxhdListGetResponse pfxhdListGetResponse = synchResult.GetData<PfxhdListGetResponse>();
                bool hasNext = true;
                // hasNext turns false once the pages served pass the total; page 3 of size 50
                // against 120 results gives 150 > 120.
                if (pfxhdListGetResponse.page.pageNo * pfxhdListGetResponse.page.pageSize > pfxhdListGetResponse.page.totalResult)
                    hasNext = false;

                foreach (var item in pfxhdListGetResponse.pfxhdListGet)
                {
                    // Bills for customers not mapped to this branch are skipped and leave no row
                    // in the result.
                    if (listCustCode.FindIndex(p => p == item.kh_code) < 0)
                        continue;
                    DBillData dBillData = new DBillData();
                    dBillData.BranchId = synchDownload.BranchId;
                    dBillData.objData = item;
                    // Each bill is converted on its own, and a failure does not stop the loop.
                    SynchResult synchResultDelivery = CreadeDownloadBill(dBillData);

                    if (synchResultDelivery.IsSuccess)
                    {
                        DataTable PBillData = synchResultDelivery.GetData<DataTable>("BillData");
                        if (PBillData != null && PBillData.Rows.Count > 0)
                        {
                            foreach (DataRow dataRow in PBillData.Rows)
                            {
                                FBillTable.Rows.Add(new object[]
                                {
                                    dataRow["yBillId"],
                                    dataRow["billType"],
                                    dataRow["billId"]
                                });
                            }
                        }
                    }
                    else
                    {
                        // A failed bill is reported in the same table, with ErrorBill as its type
                        // and the error text in the billId column.
                        FBillTable.Rows.Add(new object[]
                        {
                            item.djbh,
                            "ErrorBill",
                            synchResultDelivery.errorDesc
                        });
                    }
                }
                synchResult.AddDatas(new
                {
                    hasNext = hasNext,
                    BillData = FBillTable
                });
            }
            return synchResult;
        }

        /// <summary>
        /// Posts a local delivery to the platform as a new remote delivery bill and returns the
        /// post result unchanged.
        /// </summary>
        public SynchResult Upload(ECApi.Base.SynchUpload synchRequest)
        {
            DataTable MainData = synchRequest.GetData<DataTable>("MainData");

            // Both the warehouse and the customer codes are required here.
            string checkInfo = BillVerifyHelper.CheckMainInfo(MainData, "gyWareCode", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(checkInfo))
            {
                SynchResult synchResult = new SynchResult();
                synchResult.IsSuccess = false;
                synchResult.errorDesc = checkInfo;
                return synchResult;
            }

            DataTable dtGoodsDetail = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(dtGoodsDetail);
            DataRow dr = MainData.Rows[0];

            PfxhdAddRequest pfxhdAddRequest = new PfxhdAddRequest();
            // The local DeliveryID becomes the remote bill number and ManualNo becomes the PO
            // number; remote ids and totals are sent as zero or empty.
            pfxhdAddRequest.djbh = DataConverter.ToString(dr["DeliveryID"]);
            pfxhdAddRequest.warehouseCode = DataConverter.ToString(dr["gyWareCode"]);
            pfxhdAddRequest.khCode = DataConverter.ToString(dr["gyCustCode"]);
            pfxhdAddRequest.ckCode = "";
            pfxhdAddRequest.kh_id = 0;
            pfxhdAddRequest.ck_id = 0;
            pfxhdAddRequest.kw_id = 0;
            pfxhdAddRequest.qd_id = 0;
            // Both zdrq and fkqx take the delivery date, while rq and created take the current
            // time.
            pfxhdAddRequest.zdrq = DataConverter.ToDate(dr["DeliveryDate"]);
            pfxhdAddRequest.created = DateTime.Now;
            pfxhdAddRequest.bz = "仓库出货推送:";
            pfxhdAddRequest.rq = DateTime.Now;
            pfxhdAddRequest.zdr = DataConverter.ToString(dr["CreateUserName"]);
            pfxhdAddRequest.is_js = 0;
            pfxhdAddRequest.zk = "";
            pfxhdAddRequest.jgsd = 0;
            pfxhdAddRequest.fhlx_id = "";
            pfxhdAddRequest.jhrq = null;
            pfxhdAddRequest.ywy_id = 0;
            pfxhdAddRequest.fkqx = DataConverter.ToDate(dr["DeliveryDate"]);
            pfxhdAddRequest.is_ys = 0;
            pfxhdAddRequest.sl = 0;
            pfxhdAddRequest.je = 0;
            pfxhdAddRequest.is_dx = 0;
            pfxhdAddRequest.source = "Comrade";
            pfxhdAddRequest.po_no = DataConverter.ToString(dr["ManualNo"]);
            pfxhdAddRequest.pick_no = "";
            pfxhdAddRequest.storage_no = "";
            pfxhdAddRequest.shdz_cyfs = "";
            pfxhdAddRequest.shdz_cydh = "";

            // Maps detail table columns to item properties: SkuCode to sku, Price to dj and
            // Quantity to sl.
            Dictionary<string, string> listDictN2O = new Dictionary<string, string>();
            listDictN2O.Add("SkuCode", "sku");
            listDictN2O.Add("Price", "dj");
            listDictN2O.Add("Quantity", "sl");

            pfxhdAddRequest.sku = dtGoodsDetail.Comrade_ToListObject<PfxhdItemDetailItem>(listDictN2O);
            pfxhdAddRequest.BranchId = synchRequest.BranchId;
            pfxhdAddRequest.billId = synchRequest.BillId;

            return RequestUtility.PostGetJson(pfxhdAddRequest);
        }
    }

}
