/*
 * Mapping row linking one platform-side code and name to a supplier id, code and name, keyed by
 * GYCode, with an update time and a branch.
 */
using System;

namespace ECApi.Base.SqlEntity
{
    [ComradeSoft.SqlClient.PK("GYCode")]
    public class GYAPISupply
    {
        [ComradeSoft.SqlClient.Field(true, Description = "电商编号", IsRequired = true)]
        public string GYCode { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "电商名称", IsRequired = true)]
        public string GYName { get; set; }

        /// <summary>
        /// The supplier fields are optional, so a row can hold a platform code with no supplier.
        /// </summary>
        [ComradeSoft.SqlClient.Field(true)]
        public string SupplyId { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "供应商编号")]
        public string SupplyCode { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "供应商名称")]
        public string SupplyName { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "最后更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "机构编号", IsRequired = true)]
        public long BranchId { get; set; } 
    }
}
