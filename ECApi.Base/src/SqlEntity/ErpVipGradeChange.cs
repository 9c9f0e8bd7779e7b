using System;
using ComradeSoft.SqlClient;             

     
namespace ECApi.Base.SqlEntity 
{ 
   /// <summary>
   /// 会员等级变动
   ///</summary>
   [PK("ID",true)]
   public class ErpVipGradeChange
   {
     /// <summary>
     /// 自动ID
     ///</summary>
     [Field(true,IsIdentity=true,Description="自动ID",IsRequired=true)]
     public  long  ID{get;set;}
     /// <summary>
     /// 会员编号
     ///</summary>
     [Field(true,Description="会员编号",IsRequired=true)]
     public  string  VipNo{get;set;}
     /// <summary>
     /// 变动时间
     ///</summary>
     [Field(true,Description="变动时间",IsRequired=true)]
     public  DateTime  ChangeTime{get;set;}
     /// <summary>
     /// 变动前等级
     ///</summary>
     [Field(true,Description="变动前等级",IsRequired=true)]
     public  string  FrontVipGrade{get;set;}
     /// <summary>
     /// 变动后等级
     ///</summary>
     [Field(true,Description="变动后等级",IsRequired=true)]
     public  string  NowVipGrade{get;set;}
     /// <summary>
     /// 成长值单号
     ///</summary>
     [Field(true,Description="成长值单号",IsRequired=true)]
     public  long  VipGrowthId{get;set;}
     /// <summary>
     /// 备注
     ///</summary>
     [Field(true,Description="备注")]
     public  string  Remark{get;set;}
     /// <summary>
     /// 性质
     ///</summary>
     [Field(true,Description="性质",IsRequired=true)]
     public  string  Type{get;set;}
     /// <summary>
     /// 是否通知
     ///</summary>
     [Field(true,Description="是否通知",IsRequired=true)]
     public  bool  IsNotice{get;set;}
     /// <summary>
     /// 通知时间
     ///</summary>
     [Field(true,Description="通知时间")]
     public  DateTime?  NoticeTime{get;set;}
     /// <summary>
     /// 通知方式
     ///</summary>
     [Field(true,Description="通知方式")]
     public  string  NoticeType{get;set;}
     /// <summary>
     /// 是否送券
     ///</summary>
     [Field(true,Description="是否送券",IsRequired=true)]
     public  bool  IsSendCoupon{get;set;}
     /// <summary>
     /// 送券时间
     ///</summary>
     [Field(true,Description="送券时间")]
     public  DateTime?  SendCouponTime{get;set;}
     /// <summary>
     /// 创建时间
     ///</summary>
     [Field(true,Description="创建时间",IsRequired=true)]
     public  DateTime  CreateTime{get;set;}
     /// <summary>
     /// 是否赠送积分
     ///</summary>
     [Field(true,Description="是否赠送积分")]
     public  bool?  IsGiveIntegral{get;set;}
     /// <summary>
     /// 赠送积分
     ///</summary>
     [Field(true,Description="赠送积分")]
     public  int?  GiveIntegral{get;set;}
     /// <summary>
     /// 是否赠送余额
     ///</summary>
     [Field(true,Description="是否赠送余额")]
     public  bool?  IsGiveBalance{get;set;}
     /// <summary>
     /// 赠送余额
     ///</summary>
     [Field(true,Description="赠送余额")]
     public  decimal?  GiveBalance{get;set;}
     /// <summary>
     /// 是否赠送成长值
     ///</summary>
     [Field(true,Description="是否赠送成长值")]
     public  bool?  IsGiveGrowth{get;set;}
     /// <summary>
     /// 赠送积分
     ///</summary>
     [Field(true,Description="赠送积分")]
     public  int?  GiveGrowth{get;set;}
     /// <summary>
     /// 是否赠送提货券
     ///</summary>
     [Field(true,Description="是否赠送提货券")]
     public  bool?  IsGivePickupCoupon{get;set;}
     /// <summary>
     /// 是否赠送优惠券
     ///</summary>
     [Field(true,Description="是否赠送优惠券")]
     public  bool?  IsGiveCoupon{get;set;}
    
   }
}
