using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Stock
{
    public class OtherInoutQueryRequest : ApiRequest
    {
        /// <summary>
        /// Starts at page 1 with 30 rows per page.
        /// </summary>
        public OtherInoutQueryRequest()
        {
            page_index = 1;
            page_size = 30;
            // types takes codes such as QTRK, and status takes AUDITED or CANCELED.
            method = "other.inout.query";
        }
        /// <summary>
        /// 外部单号集合。
        /// </summary>
        public List<string> so_ids { get; set; }

        /// <summary>
        /// 第几页。
        /// </summary>
        public int page_index { get; set; }

        /// <summary>
        /// 每页几条数据
        /// </summary>
        public int page_size { get; set; }

        /// <summary>
        /// 修改起始时间
        /// </summary>
        public DateTime? modified_begin { get; set; }

        /// <summary>
        /// 修改结束时间
        /// </summary>
        public DateTime? modified_end { get; set; }

        /// <summary>
        /// 其他出入库单类型, 其他入库: QTRK 其他出库: QTCK 采购入库: CGRK 采购退货: CGTH 销售出库: XSCK 销售退货: XSTH 调拨出库: DBCK 调拨入库: DBRK 盘点入库: PDRK 盘点出库: PDCK 组合单出入库：ZHDCRK; 加工单出入库：JGDCRK; 同步调整单出入库：TBTZDCRK
        /// </summary>
        public List<string> types { get; set; }

        /// <summary>
        ///  已审核 AUDITED 已作废 CANCELED
        /// </summary>
        public string status { get; set; }

    }
}
