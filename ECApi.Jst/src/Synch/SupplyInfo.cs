/*
 * Fetches one page of suppliers from the remote API. Download forwards the caller's page index and
 * size, turns each supplier into a GyCode/GyName row, and returns the table with has_next so the
 * caller can ask for the next page. Upload is not supported.
 */
using ECApi.Base;
using ECApi.Jst.Entities.Request.BasicData;
using ECApi.Jst.Entities.Response;
using ECApi.Jst.Entities.Response.BasicData;
using ECApi.Jst.Utilities;
using System;
using System.Collections.Generic;
using System.Data;

namespace ECApi.Jst.Synch
{
    /// <summary>
    /// 聚水潭查询供应商列表
    /// </summary>
    public class SupplyInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            var sr = new SynchResult();
            var request = new SupplierRequest();
            request.BranchId = synchDownload.BranchId;
            request.page_index = synchDownload.PageIndex;
            request.page_size = synchDownload.PageSize;
            // Page sizes of 100 or more are cut to 100; for example, 500 becomes 100. Smaller
            // values, including zero, pass through unchanged.
            if (request.page_size >= 100) request.page_size = 100;//JST的限制....

            var jstResult = RequestUtility.PostGetJson<Entities.Response.BasicData.SupplierResponse>(request);
            if (jstResult.code == 0)
            {
                List<JstSupplier> sList = jstResult.datas;

                // A null or empty list becomes an empty list, so a successful call returns the
                // two-column table even when there are no suppliers.
                if (sList == null || sList.Count == 0)
                    sList = new List<JstSupplier>();

                DataTable dt = new DataTable();
                dt.Columns.Add("GyCode", typeof(string));
                dt.Columns.Add("GyName", typeof(string));

                foreach (var sp in sList)
                {
                    dt.Rows.Add(sp.supplier_id, sp.name);
                }

                // The anonymous object exposes has_next and SupplierList, and callers read them by
                // those names.
                sr.AddDatas(new { has_next = jstResult.has_next, SupplierList = dt });

                sr.IsSuccess = true;
                sr.errorDesc = jstResult.msg;
            }
            else
            {
                sr.IsSuccess = false;
                sr.errorDesc = jstResult.msg;
            }
            return sr;
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            throw new NotSupportedException();
        }
    }
}
