/*
 * Mapping row linking one platform-side code and name to a warehouse id, code and name, keyed by
 * GYCode, with an update time, a branch, a type string and an optional automatic stock sync
 * switch.
 */
using System;

namespace ECApi.Base.SqlEntity
{
    [ComradeSoft.SqlClient.PK("GYCode")]
    public class GYAPIWarehouse
    {
        [ComradeSoft.SqlClient.Field(true, Description = "电商编号", IsRequired = true)]
        public string GYCode { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "电商名称", IsRequired = true)]
        public string GYName { get; set; }

        /// <summary>
        /// 仓库ID，与门店同步时，此数据为unknow，在同步库存时使仓库相同的编码，仓库ID为CK.Tag的对应值
        /// </summary>
        [ComradeSoft.SqlClient.Field(true)]
        public string WarehouseId { get; set; }

        /// <summary>
        /// 仓库编码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "仓库编号")]
        public string WarehouseCode { get; set; }

        /// <summary>
        /// 仓库名称
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "仓库名称")]
        public string WarehouseName { get; set; }

        /// <summary>
        /// UpdateTime and BranchId are required and non-nullable, while the warehouse fields,
        /// GyType and IsAutoSynchStock are optional, so a row can exist with only the platform code
        /// and name, the time and the branch filled.
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "最后更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "机构编号", IsRequired = true)]
        public long BranchId { get; set; }

        /// <summary>
        /// 同步时对应的类型，与参数IsStore有关
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "对应类型")]
        public string GyType { get; set; }

        /// <summary>
        /// 自动同步库存
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "自动同步库存")]
        public Boolean? IsAutoSynchStock { get; set; }
    }
}
