/*
 * Mapping row keyed by a platform-side code that ties it to a store by customer id, code and name,
 * and to a supplier by id, code and name, with an update time, a branch and an optional stock sync
 * switch.
 */
using System;

namespace ECApi.Base.SqlEntity
{
    [ComradeSoft.SqlClient.PK("GYCode")]
    public class GYAPIWarehouseCust
    {
        [ComradeSoft.SqlClient.Field(true, Description = "电商编号", IsRequired = true)]
        public string GYCode { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "电商名称", IsRequired = true)]
        public string GYName { get; set; }
        /// <summary>
        /// CustomerId and CustomerCode are separate columns, one for the store's id and one for its
        /// code.
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "店铺编号")]
        public string CustomerId { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "店铺编号")]
        public string CustomerCode { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "店铺名称")]
        public string CustomerName { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "最后更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// BranchId and UpdateTime are required; IsSynchStock is a nullable Boolean, so null is a
        /// third state apart from false, and the customer and supplier fields may all be null.
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "机构编号", IsRequired = true)]
        public long BranchId { get; set; }
        /// <summary>
        /// 同步库存
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "同步库存")]
        public Boolean? IsSynchStock { get; set; }

        /// <summary>
        /// 供应商Id
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "供应商Id")]
        public string SupplyId { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "供应商编码")]
        public string SupplyCode { get; set; }

        /// <summary>
        /// 供应商名称
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "供应商名称")]
        public string SupplyName { get; set; }


    }
}
