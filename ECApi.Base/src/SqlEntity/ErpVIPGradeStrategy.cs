using System;
using ComradeSoft.SqlClient;             

     
namespace ECApi.Base.SqlEntity 
{ 
   /// <summary>
   /// 会员等级优惠策略
   ///</summary>
   [PK("ID",true)]
   public class ErpVIPGradeStrategy
   {
     /// <summary>
     /// 编号
     ///</summary>
     [Field(true,IsIdentity=true,Description="编号",IsRequired=true)]
     public  long  ID{get;set;}
     /// <summary>
     /// 机构编号
     ///</summary>
     [Field(true,Description="机构编号",IsRequired=true)]
     public  long  BranchId{get;set;}
     /// <summary>
     /// 会员等级
     ///</summary>
     [Field(true,Description="会员等级",IsRequired=true)]
     public  string  VipGrade{get;set;}
     /// <summary>
     /// 最小成长值
     ///</summary>
     [Field(true,Description="最小成长值",IsRequired=true)]
     public  decimal  MinGrowthValue{get;set;}
     /// <summary>
     /// 最大成长值
     ///</summary>
     [Field(true,Description="最大成长值",IsRequired=true)]
     public  decimal  MaxGrowthValue{get;set;}
     /// <summary>
     /// 会员默认折扣
     ///</summary>
     [Field(true,Description="会员默认折扣",IsRequired=true)]
     public  decimal  Discount{get;set;}
     /// <summary>
     /// 促销活动是否使用折扣
     ///</summary>
     [Field(true,Description="促销活动是否使用折扣",IsRequired=true)]
     public  bool  HasPromotionDiscount{get;set;}
     /// <summary>
     /// 默认等级
     ///</summary>
     [Field(true,Description="默认等级",IsRequired=true)]
     public  bool  IsDefault{get;set;}
     /// <summary>
     /// 是否积分
     ///</summary>
     [Field(true,Description="是否积分",IsRequired=true)]
     public  bool  HasIntegral{get;set;}
     /// <summary>
     /// 是否启用
     ///</summary>
     [Field(true,Description="是否启用",IsRequired=true)]
     public  bool  IsEnable{get;set;}
     /// <summary>
     /// 创建时间
     ///</summary>
     [Field(true,Description="创建时间",IsRequired=true)]
     public  DateTime  CreateTime{get;set;}
     /// <summary>
     /// 创建人编号
     ///</summary>
     [Field(true,Description="创建人编号",IsRequired=true)]
     public  long  CreateUserId{get;set;}
     /// <summary>
     /// 创建人名称
     ///</summary>
     [Field(true,Description="创建人名称",IsRequired=true)]
     public  string  CreateUserName{get;set;}
     /// <summary>
     /// 更新时间
     ///</summary>
     [Field(true,Description="更新时间",IsRequired=true)]
     public  DateTime  UpdateTime{get;set;}
     /// <summary>
     /// 更新人编号
     ///</summary>
     [Field(true,Description="更新人编号",IsRequired=true)]
     public  long  UpdateUserId{get;set;}
     /// <summary>
     /// 更新人
     ///</summary>
     [Field(true,Description="更新人",IsRequired=true)]
     public  string  UpdateUserName{get;set;}
     /// <summary>
     /// 版本
     ///</summary>
     [Field(true,Description="版本",IsRequired=true)]
     public  byte[]  Version{get;set;}
     /// <summary>
     /// 图片
     ///</summary>
     [Field(true,Description="图片")]
     public  string  ImgGrade{get;set;}
     /// <summary>
     /// 对应淘宝ID
     ///</summary>
     [Field(true,Description="对应淘宝ID",IsRequired=true)]
     public  int  TaoBaoId{get;set;}
     /// <summary>
     /// 货品编号
     ///</summary>
     [Field(true,Description="货品编号")]
     public  long?  GoodsId{get;set;}
     /// <summary>
     /// 会员权益地址
     ///</summary>
     [Field(true,Description="会员权益地址")]
     public  string  VipRightUrl{get;set;}
     /// <summary>
     /// 有效天数
     ///</summary>
     [Field(true,Description="有效天数",IsRequired=true)]
     public  int  EffectiveDay{get;set;}
     /// <summary>
     /// 卡包背景图
     ///</summary>
     [Field(true,Description="卡包背景图")]
     public  string  BackPicUrl{get;set;}
     /// <summary>
     /// 会员价
     ///</summary>
     [Field(true,Description="会员价")]
     public  long?  PriceId{get;set;}
     /// <summary>
     /// 卡片底图
     ///</summary>
     [Field(true,Description="卡片底图")]
     public  string  CardImg{get;set;}
     /// <summary>
     /// 允许改变上级
     ///</summary>
     [Field(true,Description="允许改变上级",IsRequired=true)]
     public  bool  IsAllowChangeSuperior{get;set;}
    
   }
}
