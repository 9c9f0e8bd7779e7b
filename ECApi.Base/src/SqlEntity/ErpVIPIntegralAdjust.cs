/*
 * Holds one member points adjustment row as plain properties. AdjustID, a string, is the key, and
 * PK passes false here, where the identity-keyed ID entities pass true.
 */
using System;
using ComradeSoft.SqlClient;             

     
namespace ECApi.Base.SqlEntity 
{ 
   /// <summary>
   /// 会员积分调整
   ///</summary>
   [PK("AdjustID",false)]
   public class ErpVIPIntegralAdjust
   {
     public  string  AdjustID{get;set;}
     public  DateTime  AdjustDate{get;set;}
     public  string  ManualNo{get;set;}
     public  string  VIPNo{get;set;}
     public  string  AdjustReason{get;set;}
     /// <summary>
     /// Integral is a signed int, so one record can hold a negative amount as well as a positive
     /// one.
     /// </summary>
     public  int  Integral{get;set;}
     public  string  Remark{get;set;}
     public  long  BranchId{get;set;}
     public  string  CodingCode{get;set;}
     public  string  CodingCodeText{get;set;}
     public  long?  WorkflowId{get;set;}
     public  DateTime  CreateTime{get;set;}
     public  long  CreateUserId{get;set;}
     public  string  CreateUserName{get;set;}
     public  DateTime  UpdateTime{get;set;}
     public  long  UpdateUserId{get;set;}
     public  string  UpdateUserName{get;set;}
     public  string  BillTyoe{get;set;}
     public  string  BillId{get;set;}
     /// <summary>
     /// BillDate is nullable, unlike AdjustDate, so a row may have no bill date.
     /// </summary>
     public  DateTime?  BillDate{get;set;}
    
   }
}
