/*
 * Settings row for syncing one module's bills per branch, keyed by an identity AutoID. It holds an
 * on/off flag, a frequency, the last run time and error text, and the matching bill names on each
 * side. It also keeps the flow direction, target table name, bill type, an optional time window,
 * the platform, a group, and separate upload and download switches.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 明细单号同步设置
    /// </summary>
    [PK("AutoID",true)]
    public class GYAPIBillSynch
    {
        [Field(true, Description = "自编号", IsRequired = true,IsIdentity =true)]
        public int AutoID { get; set; }
        [Field(true, Description = "模块编号", IsRequired = true)]
        public string ModularId { get; set; }
        [Field(true, Description = "模块名称", IsRequired = true)]
        public string ModularName { get; set; }
        /// <summary>
        /// AutoID, ModularId, ModularName, BranchId and IsSynch are the only required fields; every
        /// other field may be null.
        /// </summary>
        [Field(true, Description = "机构编号", IsRequired = true)]
        public long BranchId { get; set; }
        [Field(true, Description = "是否同步", IsRequired = true)]
        public bool IsSynch { get; set; }
        [Field(true, Description = "同步频率")]
        public int? SynchFrequency { get; set; }
        [Field(true, Description = "最后同步时间")]
        public DateTime? LastSynchTime { get; set; }
        [Field(true, Description = "异常说明")]
        public string ErrorMsg { get; set; }
        [Field(true, Description = "康雷单据")]
        public string CkBillName { get; set; }
        [Field(true, Description = "管易单据")]
        public string gyBillName { get; set; }
        [Field(true, Description = "流向")]
        public string FlowTo { get; set; }
        [Field(true, Description = "备注信息")]
        public string Explain { get; set; }
        [Field(true, Description = "表名信息")]
        public string CkTableName { get; set; }
        [Field(true, Description = "单据类型")]
        public int? BillType { get; set; }

        /// <summary>
        /// BeginTime and EndTime are both nullable, so either end of the window may be left open.
        /// </summary>
        [Field(true, Description = "开始时间")]
        public DateTime? BeginTime { get; set; }
        [Field(true, Description = "结束时间")]
        public DateTime? EndTime { get; set; }

        [Field(true, Description = "同步平台")]
        public string SynchPlatform { get; set; }
       /// <summary>
       /// IsUpload and IsDownload are nullable Booleans, so null is a third state apart from false
       /// that readers must handle.
       /// </summary>
       [Field(true, Description = "上传")]
        public Boolean? IsUpload { get; set; }
     [Field(true, Description = "下载")]
        public Boolean? IsDownload { get; set; }

        [Field(true, Description = "模块组别")]
        public string ModularGroup { get; set; }
    }
}
