/*
 * Describes a goods category that can point to a parent through ParentId and carries a Level (层级)
 * value. Both of these are nullable and optional. It is declared for the ComradeSoft.SqlClient
 * mapping with CategoryId as the identity PK, and it also holds optional GoodsNoCode and
 * CategoryCode strings.
 */
using System;
using ComradeSoft.SqlClient;
namespace ECApi.Base.SqlEntity
{
    [PK("CategoryId", true)]
    public class ErpBaseGoodsCategory
    {
        [Field(true, IsIdentity = true, Description = "分类编号", IsRequired = true)]
        public long CategoryId { get; set; }
        /// <summary>
        /// ParentId is long?, so a new instance has ParentId null rather than 0, and a missing
        /// parent can be told apart from an id of 0.
        /// </summary>
        [Field(true, Description = "上级分类编号")]
        public long? ParentId { get; set; }
        [Field(true, Description = "分类名称", IsRequired = true)]
        public String CategoryName { get; set; }
        /// <summary>
        /// ViewOrder is a non-nullable int, so an unset value reads 0 and sorts together with any
        /// category explicitly given 0.
        /// </summary>
        [Field(true, Description = "排序", IsRequired = true)]
        public int ViewOrder { get; set; }
        [Field(true, Description = "创建时间", IsRequired = true)]
        public DateTime CreateTime { get; set; }
        [Field(true, Description = "创建人编号", IsRequired = true)]
        public long CreateUserId { get; set; }
        [Field(true, Description = "创建人", IsRequired = true)]
        public String CreateUserName { get; set; }
        [Field(true, Description = "更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }
        [Field(true, Description = "更新人编号", IsRequired = true)]
        public long UpdateUserId { get; set; }
        [Field(true, Description = "更新人", IsRequired = true)]
        public String UpdateUserName { get; set; }
        [Field(true, Description = "版本", IsRequired = true)]
        public byte[] Version { get; set; }
        [Field(true, Description = "机构编号")]
        public Nullable<long> BranchId { get; set; }
        [Field(true, Description = "代码")]
        public string GoodsNoCode { get; set; }
        [Field(true, Description = "层级")]
        public Nullable<int> Level { get; set; }
        [Field(true, Description = "分类编码")]
        public string CategoryCode { get; set; }
    }
}
