/*
 * Mapping row that links one store on the platform side, by code, name, nick and type, to a
 * customer id, code and name, stamped with an update time and a branch.
 */
using System;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 同步店铺
    /// </summary>
    [ComradeSoft.SqlClient.PK("GYCode")]
    public class GYAPICustomer
    {
        /// <summary>
        /// GYCode is the primary key with no identity, so each platform code maps to at most one
        /// row and has to be supplied by the caller.
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "电商编号", IsRequired = true)]
        public string GYCode { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "电商名称", IsRequired = true)]
        public string GYName { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "店铺昵称", IsRequired = true)]
        public string GYNick { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "店铺类型", IsRequired = true)]
        public string GYType_name { get; set; }

        /// <summary>
        /// The customer fields are optional, so a row can hold a store with no customer.
        /// </summary>
        [ComradeSoft.SqlClient.Field(true)]
        public string CustomerId { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "店铺编号")]
        public string CustomerCode { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "店铺名称")]
        public string CustomerName { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "最后更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "机构编号", IsRequired = true)]
        public long BranchId { get; set; } 
    }
}
