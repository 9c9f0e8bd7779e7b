using ComradeSoft.SqlClient;
using System;
using System.Linq.Expressions;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 货品颜色
    /// </summary>
    [PK("GoodsColorId", true)]
    public class ErpGoodsColor
    {
        /// <summary>
        /// 流水键
        /// </summary>
        [Field(exists: true, Description = "货品颜色编号", IsRequired = true, IsIdentity = true)]
        public System.Int64 GoodsColorId { set; get; }
        /// <summary>
        /// 所属货品
        /// </summary>
        [Field(exists: true, Description = "货品编号", IsRequired = true)]
        public Int64 GoodsId { set; get; }
        /// <summary>
        /// 所属颜色
        /// </summary>
        [Field(exists: true, Description = "颜色编号", IsRequired = true)]
        public Int64 ColorId { set; get; }
        /// <summary>
        /// 所属颜色组
        /// </summary>
        [Field(exists: true, Description = "色系", IsRequired = true)]
        public String ColorGroup { set; get; }
        /// <summary>
        /// 颜色代码
        /// </summary>
        [Field(exists: true, Description = "颜色代码", IsRequired = true)]
        public string ColorCode { set; get; }

        /// <summary>
        /// 颜色名
        /// </summary>
        [Field(exists: true, Description = "颜色描述", IsRequired = true)]
        public String ColorDesc { set; get; }
        /// <summary>
        /// 是否启用
        /// </summary>
        [Field(exists: true, Description = "是否启用", IsRequired = true)]
        public Boolean IsEnable { set; get; }

        /// <summary>
        /// 创建日期
        /// </summary>
        [Field(exists: true, Description = "创建时间", IsRequired = true)]
        public DateTime CreateTime { set; get; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        [Field(exists: true, Description = "创建人编号", IsRequired = true)]
        public Int64 CreateUserId { set; get; }
        /// <summary>
        /// 创建人名称
        /// </summary>
        [Field(exists: true, Description = "创建人", IsRequired = true)]
        public String CreateUserName { set; get; }

        /// <summary>
        /// 更新日期
        /// </summary>
        [Field(exists: true, Description = "更新时间", IsRequired = true)]
        public DateTime UpdateTime { set; get; }
        /// <summary>
        /// 更新人ID
        /// </summary>
        [Field(exists: true, Description = "更新人编号", IsRequired = true)]
        public Int64 UpdateUserId { set; get; }
        /// <summary>
        /// 更新人名称
        /// </summary>
        [Field(exists: true, Description = "更新人", IsRequired = true)]
        public String UpdateUserName { set; get; }

        /// <summary>
        /// 版本
        /// </summary>
        [Field(exists: true, Description = "版本", IsRequired = true)]
        public byte[] Version { set; get; }

        /// <summary>
        /// 货品图片
        /// </summary>
        [Field(exists: true, Description = "货品图片")]
        public string gImg { get; set; }
        /// <summary>
        /// 颜色备注
        /// </summary>
        [Field(exists: true, Description = "颜色备注")]
        public string ColorRemark { get; set; }
    }
}
