using ComradeSoft.SqlClient;
using System;
using System.Linq.Expressions;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// ERP货品资料
    /// </summary>
    [PK("GoodsId", true)]
    public class ErpGoods
    {
        /// <summary>
        /// 货品ERP编号
        /// </summary>
        [Field(exists: true, Description = "货品编号", IsRequired = true, IsIdentity = true)]
        public System.Int64 GoodsId { set; get; }
        /// <summary>
        /// 货号
        /// </summary>
        [Field(exists: true, Description = "货号" ,IsRequired = true)]
        public String GoodsNo { set; get; }
        /// <summary>
        /// 货品名称
        /// </summary>
        [Field(exists: true, Description = "货品名称", IsRequired = true)]
        public String GoodsName { set; get; }
        /// <summary>
        /// 状态（可用， 禁用，报废）
        /// </summary>
        [Field(exists: true, Description = "状态", IsRequired = true)]
        public String Status { set; get; }
        /// <summary>
        /// 助记码
        /// </summary>
        [Field(exists: true, Description = "简码")]
        public String GoodsCode { set; get; }
        /// <summary>
        /// 品牌
        /// </summary>
        [Field(exists: true, Description = "品牌编码")]
        public Int64? BrandId { set; get; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        [Field(exists: true, Description = "品牌")]
        public String BrandName { set; get; }

        /// <summary>
        /// 货品标价
        /// </summary>
        [Field(exists: true, Description = "吊牌价", IsRequired = true)]
        public decimal UnitPrice { set; get; }
        /// <summary>
        /// 货品类型（服装，鞋类，饰品）
        /// </summary>
        [Field(exists: true, Description = "属性", IsRequired = true)]
        public String GoodsType { set; get; }

        /// <summary>
        /// 分类
        /// </summary>
        [Field(exists: true, Description = "分类编号", IsRequired = true)]
        public long CategoryId { set; get; }
        /// <summary>
        /// Name of the category whose number is held in CategoryId. It is stored on the product
        /// record beside that number, not looked up through it, so the two can disagree unless
        /// every writer sets them together. Both are marked required, unlike the optional time,
        /// style and agent category pairs, so a record should not be saved with this name left
        /// null. Renaming a category changes nothing here: each product keeps the name it was saved
        /// with until it is written again. The four level pairs further down, CategoryId1 to
        /// CategoryName4, are separate optional columns, and nothing in this class ties them to
        /// this pair.
        /// </summary>
        [Field(exists: true, Description = "分类", IsRequired = true)]
        public string CategoryName { set; get; }
        /// <summary>
        /// 时间分类
        /// </summary>
        [Field(exists: true, Description = "时间分类编号")]
        public Int64? TimeCategoryId { set; get; }
        /// <summary>
        /// 时间分类名称
        /// </summary>
        [Field(exists: true, Description = "时间分类")]
        public String TimeCategoryName { set; get; }
        /// <summary>
        /// 款式分类
        /// </summary>
        [Field(exists: true, Description = "风格编号")]
        public Int64? StyleCategoryId { set; get; }
        /// <summary>
        /// 款式分类名称
        /// </summary>
        [Field(exists: true, Description = "风格分类")]
        public String StyleCategoryName { set; get; }

        /// <summary>
        /// 角色分类
        /// </summary>
        [Field(exists: true, Description = "权限分类编号", IsRequired = true)]
        public long RoleCategoryId { set; get; }
        /// <summary>
        /// 角色分类名称
        /// </summary>
        [Field(exists: true, Description = "权限分类", IsRequired = true)]
        public String RoleCategory { set; get; }

        /// <summary>
        /// 客商权限分类
        /// </summary>
        [Field(exists: true, Description = "代理商分类编号")]
        public Int64? CustCategoryId { set; get; }
        /// <summary>
        /// 客商权限分类名称
        /// </summary>
        [Field(exists: true, Description = "代理商分类")]
        public String CustCategoryName { set; get; }

        /// <summary>
        /// 折扣类型
        /// </summary>
        [Field(exists: true, Description = "折扣类型编号", IsRequired = true)]
        public Int64 DiscountTypeId { set; get; }
        /// <summary>
        /// 折扣类型名称
        /// </summary>
        [Field(exists: true, Description = "折扣类型")]
        public String DiscountTypeName { set; get; }
        /// <summary>
        /// 订金比例
        /// </summary>
        [Field(exists: true, Description = "订金比例")]
        public Decimal? DepositRatio { set; get; }

        /// <summary>
        /// 备注
        /// </summary>
        [Field(exists: true, Description = "货品备注")]
        public String GoodsRemark { set; get; }
        /// <summary>
        /// 有色码
        /// </summary>
        [Field(exists: true, Description = "有色码", IsRequired = true)]
        public Boolean IsHasSku { set; get; }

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
        /// 供应商编号
        /// </summary>
        [Field(exists: true, Description = "供应商编号")]
        public System.String SupplyId { set; get; }
        /// <summary>
        /// 是否预售
        /// </summary>
        [Field(exists: true, Description = "是否预售", IsRequired = true)]
        public System.Boolean IsAdvance { set; get; }

        /// <summary>
        /// 一级分类编号
        /// </summary>
        [Field(exists: true, Description = "一级分类编号")]
        public System.Int64? CategoryId1 { set; get; }
        /// <summary>
        /// 一级分类名称
        /// </summary>
        [Field(exists: true, Description = "一级分类")]
        public System.String CategoryName1 { set; get; }
        /// <summary>
        /// 二级分类编号
        /// </summary>
        [Field(exists: true, Description = "二级分类编号")]
        public System.Int64? CategoryId2 { set; get; }
        /// <summary>
        /// 二级分类名称
        /// </summary>
        [Field(exists: true, Description = "二级分类")]
        public System.String CategoryName2 { set; get; }
        /// <summary>
        /// 三级分类编号
        /// </summary>
        [Field(exists: true, Description = "三级分类编号")]
        public System.Int64? CategoryId3 { set; get; }
        /// <summary>
        /// 三级分类名称
        /// </summary>
        [Field(exists: true, Description = "三级分类")]
        public System.String CategoryName3 { set; get; }
        /// <summary>
        /// 四级分类编号
        /// </summary>
        [Field(exists: true, Description = "四级分类编号")]
        public System.Int64? CategoryId4 { set; get; }
        /// <summary>
        /// 四级分类名称
        /// </summary>
        [Field(exists: true, Description = "四级分类")]
        public System.String CategoryName4 { set; get; }

        /// <summary>
        /// 一级时间分类编号
        /// </summary>
        [Field(exists: true, Description = "年份分类编号")]
        public Int64? TimeCategoryId1 { set; get; }
        /// <summary>
        /// 一级时间分类名称
        /// </summary>
        [Field(exists: true, Description = "年份时间分类")]
        public String TimeCategoryName1 { set; get; }
        /// <summary>
        /// 二级时间分类编号
        /// </summary>
        [Field(exists: true, Description = "季节分类编号")]
        public Int64? TimeCategoryId2 { set; get; }
        /// <summary>
        /// 二级时间分类名称
        /// </summary>
        [Field(exists: true, Description = "季节分类")]
        public String TimeCategoryName2 { set; get; }

        /// <summary>
        /// 一级款式分类编号
        /// </summary>
        [Field(exists: true, Description = "系列编号")]
        public Int64? StyleCategoryId1 { set; get; }
        /// <summary>
        /// 一级款式分类名称
        /// </summary>
        [Field(exists: true, Description = "系列分类")]
        public String StyleCategoryName1 { set; get; }
        /// <summary>
        /// 二级款式分类编号
        /// </summary>
        [Field(exists: true, Description = "类别风格编号")]
        public Int64? StyleCategoryId2 { set; get; }
        /// <summary>
        /// 二级款式分类名称
        /// </summary>
        [Field(exists: true, Description = "类别风格分类")]
        public String StyleCategoryName2 { set; get; }

        /// <summary>
        /// 自定义键一
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem1 { set; get; }
        /// <summary>
        /// 自定义键二
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem2 { set; get; }
        /// <summary>
        /// 自定义键三
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem3 { set; get; }
        /// <summary>
        /// 自定义键四
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem4 { set; get; }
        /// <summary>
        /// 自定义键五
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem5 { set; get; }
        /// <summary>
        /// 自定义键六
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem6 { set; get; }
        /// <summary>
        /// 自定义键七
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem7 { set; get; }
        /// <summary>
        /// 自定义键八
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem8 { set; get; }
        /// <summary>
        /// 自定义键九
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem9 { set; get; }
        /// <summary>
        /// 自定义键十
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem10 { set; get; }
        /// <summary>
        /// 自定义键十一
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem11 { set; get; }
        /// <summary>
        /// 自定义键十二
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem12 { set; get; }
        /// <summary>
        /// 自定义键十三
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem13 { set; get; }
        /// <summary>
        /// 自定义键十四
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem14 { set; get; }
        /// <summary>
        /// 自定义键十五
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem15 { set; get; }
        /// <summary>
        /// 自定义键十六
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem16 { set; get; }
        /// <summary>
        /// 自定义键十七
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem17 { set; get; }
        /// <summary>
        /// 自定义键十八
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem18 { set; get; }
        /// <summary>
        /// 自定义键十九
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem19 { set; get; }
        /// <summary>
        /// 自定义键二十
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem20 { set; get; }
        /// <summary>
        /// 自定义键二十一
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem21 { set; get; }
        /// <summary>
        /// 自定义键二十二
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem22 { set; get; }
        /// <summary>
        /// 自定义键二十三
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem23 { set; get; }
        /// <summary>
        /// 自定义键二十四
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem24 { set; get; }
        /// <summary>
        /// 自定义键二十五
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem25 { set; get; }

        /// <summary>
        /// 跟单人
        /// </summary>
        [Field(exists: true, Description = "跟单人")]
        public System.String HeelMan { set; get; }
        /// <summary>
        /// 设计师
        /// </summary>
        [Field(exists: true, Description = "设计师")]
        public System.String Designer { set; get; }
        /// <summary>
        /// 线上货品名称
        /// </summary>
        [Field(exists: true, Description = "线上货品名称")]
        public System.String OnLineGoods { set; get; }
        /// <summary>
        /// 单位
        /// </summary>
        [Field(exists: true, Description = "单位")]
        public System.String Unit { set; get; }

        /// <summary>
        /// 淘宝分类编号
        /// </summary>
        [Field(exists: true)]
        public System.Int64? TaobaoCatId { set; get; }
        /// <summary>
        /// 淘宝ID
        /// </summary>
        [Field(exists: true, Description = "淘宝ID")]
        public System.Int64? TaobaoId { set; get; }
        /// <summary>
        /// 自定义键二十六
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem26 { set; get; }
        /// <summary>
        /// 自定义键二十七
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem27 { set; get; }
        /// <summary>
        /// 自定义键二十八
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem28 { set; get; }
        /// <summary>
        /// 自定义键二十九
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem29 { set; get; }
        /// <summary>
        /// 自定义键三十
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem30 { set; get; }
        /// <summary>
        /// 自定义键三十一
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem31 { set; get; }
        /// <summary>
        /// 自定义键三十二
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem32 { set; get; }
        /// <summary>
        /// 自定义键三十三
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem33 { set; get; }
        /// <summary>
        /// 自定义键三十四
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem34 { set; get; }
        /// <summary>
        /// 自定义键三十五
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem35 { set; get; }
        /// <summary>
        /// 自定义键三十六
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem36 { set; get; }
        /// <summary>
        /// 自定义键三十七
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem37 { set; get; }
        /// <summary>
        /// 自定义键三十八
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem38 { set; get; }
        /// <summary>
        /// 自定义键三十九
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem39 { set; get; }
        /// <summary>
        /// 自定义键四十
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem40 { set; get; }
        /// <summary>
        /// 自定义键四十一
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem41 { set; get; }
        /// <summary>
        /// 自定义键四十二
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem42 { set; get; }
        /// <summary>
        /// 自定义键四十三
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem43 { set; get; }
        /// <summary>
        /// 自定义键四十四
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem44 { set; get; }
        /// <summary>
        /// 自定义键四十五
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem45 { set; get; }
        /// <summary>
        /// 自定义键四十六
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem46 { set; get; }
        /// <summary>
        /// 自定义键四十七
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem47 { set; get; }
        /// <summary>
        /// 自定义键四十八
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem48 { set; get; }
        /// <summary>
        /// 自定义键四十九
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem49 { set; get; }
        /// <summary>
        /// 自定义键五十
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem50 { set; get; }
        /// <summary>
        /// 自定义键五十一
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem51 { set; get; }
        /// <summary>
        /// 自定义键五十二
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem52 { set; get; }
        /// <summary>
        /// 自定义键五十三
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem53 { set; get; }
        /// <summary>
        /// 自定义键五十四
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem54 { set; get; }
        /// <summary>
        /// 自定义键五十五
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem55 { set; get; }
        /// <summary>
        /// 自定义键五十六
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem56 { set; get; }
        /// <summary>
        /// 自定义键五十七
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem57 { set; get; }
        /// <summary>
        /// 自定义键五十八
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem58 { set; get; }
        /// <summary>
        /// 自定义键五十九
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem59 { set; get; }
        /// <summary>
        /// 自定义键六十
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem60 { set; get; }
        /// <summary>
        /// 自定义键六十一
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem61 { set; get; }
        /// <summary>
        /// 自定义键六十二
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem62 { set; get; }
        /// <summary>
        /// 自定义键六十三
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem63 { set; get; }
        /// <summary>
        /// 自定义键六十四
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem64 { set; get; }
        /// <summary>
        /// 自定义键六十五
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem65 { set; get; }
        /// <summary>
        /// 自定义键六十六
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem66 { set; get; }
        /// <summary>
        /// 自定义键六十七
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem67 { set; get; }
        /// <summary>
        /// 自定义键六十八
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem68 { set; get; }
        /// <summary>
        /// 自定义键六十九
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem69 { set; get; }
        /// <summary>
        /// 自定义键七十
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem70 { set; get; }
        /// <summary>
        /// 自定义键七十一
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem71 { set; get; }
        /// <summary>
        /// 自定义键七十二
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem72 { set; get; }
        /// <summary>
        /// 自定义键七十三
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem73 { set; get; }
        /// <summary>
        /// 自定义键七十四
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem74 { set; get; }
        /// <summary>
        /// 自定义键七十五
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem75 { set; get; }
        /// <summary>
        /// 自定义键七十六
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem76 { set; get; }
        /// <summary>
        /// 自定义键七十七
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem77 { set; get; }
        /// <summary>
        /// 自定义键七十八
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem78 { set; get; }
        /// <summary>
        /// 自定义键七十九
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem79 { set; get; }
        /// <summary>
        /// 自定义键八十
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem80 { set; get; }
        /// <summary>
        /// 自定义键八十一
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem81 { set; get; }
        /// <summary>
        /// 自定义键八十二
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem82 { set; get; }
        /// <summary>
        /// 自定义键八十三
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem83 { set; get; }
        /// <summary>
        /// 自定义键八十四
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem84 { set; get; }
        /// <summary>
        /// 自定义键八十五
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem85 { set; get; }
        /// <summary>
        /// 自定义键八十六
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem86 { set; get; }
        /// <summary>
        /// 自定义键八十七
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem87 { set; get; }
        /// <summary>
        /// 自定义键八十八
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem88 { set; get; }
        /// <summary>
        /// 自定义键八十九
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem89 { set; get; }
        /// <summary>
        /// 自定义键九十
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem90 { set; get; }
        /// <summary>
        /// 自定义键九十一
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem91 { set; get; }
        /// <summary>
        /// 自定义键九十二
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem92 { set; get; }
        /// <summary>
        /// 自定义键九十三
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem93 { set; get; }
        /// <summary>
        /// 自定义键九十四
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem94 { set; get; }
        /// <summary>
        /// 自定义键九十五
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem95 { set; get; }
        /// <summary>
        /// 自定义键九十六
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem96 { set; get; }
        /// <summary>
        /// 自定义键九十七
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem97 { set; get; }
        /// <summary>
        /// 自定义键九十八
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem98 { set; get; }
        /// <summary>
        /// 自定义键九十九
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem99 { set; get; }
        /// <summary>
        /// 自定义键一百
        /// </summary>
        [Field(exists: true)]
        public System.String CustomItem100 { set; get; }
        /// <summary>
        /// 保修卡编号
        /// </summary>
        [Field(exists: true, Description = "保修卡编号")]
        public Int64? CardId { set; get; }
        /// <summary>
        /// 保修卡名称
        /// </summary>
        [Field(exists: true, Description = "保修卡名称")]
        public String CardName { set; get; }
        /// <summary>
        /// 保养说明
        /// </summary>
        [Field(exists: true, Description = "保养说明")]
        public String CareRemark { set; get; }
        /// <summary>
        /// 供应商货号
        /// </summary>
        [Field(exists: true, Description = "供应商货号")]
        public String SupplyGoodsNo { set; get; }
        /// <summary>
        /// 批次计算机关联键
        /// </summary>
        [Field(exists: true, Description = "批次编号")]
        public Int64? BatchId { get; set; }
        /// <summary>
        /// 批次计算机关联键名称
        /// </summary>
        [Field(exists: true, Description = "批次名称")]
        public String BatchName { get; set; }
        /// <summary>
        /// 参与折扣计算机关联键
        /// </summary>
        [Field(exists: true, Description = "零售折扣")]
        public Int64? RetailDiscountId { get; set; }
        /// <summary>
        /// 批次天数
        /// </summary>
        [Field(exists: true, Description = "批次天数")]
        public Int32? BatchDay { get; set; }
        /// <summary>
        /// 视频地址
        /// </summary>
        [Field(exists: true, Description = "视频地址")]
        public String VideoUrl { get; set; }
        /// <summary>
        /// 包装单位
        /// </summary>
        [Field(exists: true, Description = "包装单位")]
        public String PackagingUnit { get; set; }

        // 排序
        [Field(exists: true, Description = "排序", IsRequired = true)]
        public Int32 BranchId { get; set; }
        /// <summary>
        /// 是否为电商款
        /// </summary>
        [Field(exists: true, Description = "电商款")]
        public Boolean? IsOnlineGoods { get; set; }
        /// <summary>
        /// 税率
        /// </summary>
        [Field(exists: true, Description = "税率")]
        public Decimal? TaxRate { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        [Field(exists: true, Description = "性别")]
        public String Sex { get; set; }
        /// <summary>
        /// 评价单号
        /// </summary>
        [Field(exists: true, Description = "评价单号")]
        public String EvaluationID { get; set; }

        /// <summary>
        /// 单次最低定量
        /// </summary>
        [Field(exists: true, Description = "单次最低定量")]
        public Nullable<Decimal> sMinQuantity { get; set; }
        /// <summary>
        /// 到店自提
        /// </summary>
        [Field(exists: true, Description = "仅支持到店自提", IsRequired = true)]
        public bool IsOnlyShopPickUp { get; set; }
        /// <summary>
        /// 是否可定制
        /// </summary>
        [Field(exists: true, Description = "是否可定制")]
        public Nullable<bool> IsCustom { get; set; }
        /// <summary>
        /// 是否需要安装
        /// </summary>
        [Field(exists: true, Description = "是否需要安装")]
        public Nullable<bool> IsInstall { get; set; }

        /// <summary>
        /// 是否小数
        /// </summary>
        [Field(exists: true, Description = "是否小数", IsRequired = true)]
        public bool IsDecimal { set; get; }
        /// <summary>
        /// 分销类别
        /// </summary>
        [Field(exists: true, Description = "会员分销类别")]
        public Nullable<int> VipDistributionCategoryId { get; set; }
        /// <summary>
        /// 商品评价组
        /// </summary> 
        [Field(exists: true, Description = "商品评价组")]
        public string TagsGroupNo { get; set; }

        /// <summary>
        /// 重量
        /// </summary>
        [Field(exists: true, Description = "重量")]
        public Decimal? Weight { get; set; }

        /// <summary>
        /// 是否海淘商品
        /// </summary>
        [Field(exists: true, Description = "是否海淘商品", IsRequired = true)]
        public Boolean IsOverseas { get; set; }

        /// <summary>
        /// Number of days before expiry at which a reminder is due, going by the column
        /// description. It is a nullable Int32, so null (not set) is a separate state from zero and
        /// has to be handled apart from it. Nothing in this class limits the range, so zero or
        /// negative values are accepted as stored. Like BatchDay, it holds a count of days, not a
        /// date, so any reminder date has to be worked out from some other date outside this
        /// record.
        /// </summary>
        [Field(exists: true, Description = "临期提醒天数")]
        public Int32? RemindDay { get; set; }

        /// <summary>
        /// 所属送货商
        /// </summary>
        [Field(exists: true, Description = "所属送货商Id")]
        public Int64? DeliveryQuotientId { get; set; }
        /// <summary>
        /// 积分规则
        /// </summary>
        [Field(exists: true, Description = "积分类别")]
        public Int64? RetailIntegralId { get; set; }
        /// <summary>
        /// 购买次数
        /// </summary>
        [Field(exists: true, Description = "购买次数")]
        public Int32? RetailNum { get; set; }
        /// <summary>
        /// 是否为赠品
        /// </summary>
        [Field(exists: true, Description = "是否为赠品")]
        public Int32? IsPresent { get; set; }

        /// <summary>
        /// 显示颜色规则
        /// </summary>
        [Field(exists: true, Description = "颜色显示")]
        public string ShowColorText { get; set; }
        /// <summary>
        /// APP显示规则
        /// </summary>
        [Field(exists: true)]
        public string ShowSpecText { get; set; }
        /// <summary>
        /// 一级平台分类编号
        /// </summary>
        [Field(exists: true, Description = "一级平台分类编号")]
        public System.Int64? CustCategoryId1 { set; get; }
        /// <summary>
        /// 一级平台分类名称
        /// </summary>
        [Field(exists: true, Description = "一级平台分类")]
        public System.String CustCategoryName1 { set; get; }
        /// <summary>
        /// 二级平台分类编号
        /// </summary>
        [Field(exists: true, Description = "二级平台分类编号")]
        public System.Int64? CustCategoryId2 { set; get; }
        /// <summary>
        /// 二级平台分类名称
        /// </summary>
        [Field(exists: true, Description = "二级平台分类")]
        public System.String CustCategoryName2 { set; get; }
        /// <summary>
        /// 三级平台分类编号
        /// </summary>
        [Field(exists: true, Description = "三级平台分类编号")]
        public System.Int64? CustCategoryId3 { set; get; }
        /// <summary>
        /// 三级平台分类名称
        /// </summary>
        [Field(exists: true, Description = "三级平台分类")]
        public System.String CustCategoryName3 { set; get; }
        /// <summary>
        /// 四级平台分类编号
        /// </summary>
        [Field(exists: true, Description = "四级平台分类编号")]
        public System.Int64? CustCategoryId4 { set; get; }
        /// <summary>
        /// 四级平台分类名称
        /// </summary>
        [Field(exists: true, Description = "四级平台分类")]
        public System.String CustCategoryName4 { set; get; }
        /// <summary>
        /// 卖点
        /// </summary>
        [Field(exists: true, Description = "货品卖点")]
        public string GoodsSellingPoint { set; get; }
        /// <summary>
        /// 编码流程编码
        /// </summary>
        [Field(exists: true, Description = "流程编码")]
        public string CodingCode { set; get; }
        /// <summary>
        /// 编码流程名称
        /// </summary>
        [Field(exists: true, Description = "流程名称")]
        public string CodingCodeText { set; get; }
        /// <summary>
        /// 工作流编号
        /// </summary>
        [Field(exists: true, Description = "工作流编号")]
        public Int64? WorkflowId { set; get; }
        /// <summary>
        /// 按原价销售
        /// </summary>
        [Field(exists: true, Description = "按原价销售")]
        public bool? IsOriginalPricePos { get; set; }
        /// <summary>
        /// 洗涤组编号
        /// </summary>
        [Field(exists: true, Description = "洗涤组编号")]
        public Int64? WashingGroupId { get; set; }
        /// <summary>
        /// 洗涤组名称
        /// </summary>
        [Field(exists: true, Description = "洗涤组名称")]
        public string WashingGroupName { get; set; }
    }
}
