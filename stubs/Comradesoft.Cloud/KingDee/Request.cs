// Stand-in for the maker's KingDee bill models (Comradesoft.Cloud.KingDee.Models.Request), which
// can't be had: the bills that ECApi.KingDee saves, with only the fields it sets. Each is the
// Model of a SaveParam and is sent as JSON under these field names.
using System.Collections.Generic;
using Kingdee.BOS.WebApi.DataEntities;

namespace Comradesoft.Cloud.KingDee.Models.Request
{
    /// <summary>Purchase return (PUR_ALNOTEC).</summary>
    public class ReqAlnotec
    {
        public FNumberObj FBillTypeID { get; set; }
        public string FDate { get; set; }
        public string FMRTYPE { get; set; }
        public string FMRMODE { get; set; }
        public FNumberObj FStockOrgId { get; set; }
        public FNumberObj FRequireOrgId { get; set; }
        public FNumberObj FPurchaseOrgId { get; set; }
        public FNumberObj FSupplierID { get; set; }
        public string FDESCRIPTION { get; set; }
        public FPurAlnotecFin FPurAlnotecFin { get; set; }
        public List<FPurAlnotecEntry> FPurAlnotecEntry { get; set; }
        public bool F_ZXJ_CHECKBOX { get; set; }
        public string F_ZXJ_TEXT { get; set; }
    }

    public class FPurAlnotecFin
    {
        public FNumberObj FSettleOrgId { get; set; }
        public FNumberObj FSettleCurrId { get; set; }
        public string FPriceTimePoint { get; set; }
    }

    public class FPurAlnotecEntry
    {
        public FNumberObj FMaterialId { get; set; }
        public FNumberObj FUnitID { get; set; }
        public object FAuxPropId { get; set; }
        public FNumberObj FPriceUnitID { get; set; }
        public decimal FPrice { get; set; }
        public FNumberObj FStockId { get; set; }
        public string FOWNERTYPEID { get; set; }
        public FNumberObj FCarryUnitId { get; set; }
        public FNumberObj FOWNERID { get; set; }
        public decimal FRMREALQTY { get; set; }
    }

    /// <summary>Purchase inbound (STK_InStock).</summary>
    public class ReqInStock
    {
        public FNumberObj FBillTypeID { get; set; }
        public FNumberObj FStockOrgId { get; set; }
        public FNumberObj FPurchaseOrgId { get; set; }
        public FNumberObj FSupplierId { get; set; }
        public FInStockFin FInStockFin { get; set; }
        public List<FInStockEntry> FInStockEntry { get; set; }
        public bool F_ZXJ_CHECKBOX { get; set; }
        public string F_ZXJ_TEXT { get; set; }
    }

    public class FInStockFin
    {
        public FNumberObj FSettleOrgId { get; set; }
        public FNumberObj FSettleCurrId { get; set; }
        public string FPriceTimePoint { get; set; }
    }

    public class FInStockEntry
    {
        public FNumberObj FMaterialId { get; set; }
        public FNumberObj FUnitID { get; set; }
        public object FAuxPropId { get; set; }
        public FNumberObj FPriceUnitID { get; set; }
        public decimal FPrice { get; set; }
        public FNumberObj FStockId { get; set; }
        public string FOWNERTYPEID { get; set; }
        public FNumberObj FRemainInStockUnitId { get; set; }
        public decimal FRemainInStockQty { get; set; }
        public decimal FRealQty { get; set; }
        public decimal FPriceBaseQty { get; set; }
        public FNumberObj FOWNERID { get; set; }
    }

    /// <summary>Sales outbound (SAL_OUTSTOCK).</summary>
    public class ReqOutStock
    {
        public FNumberObj FBillTypeID { get; set; }
        public string FDate { get; set; }
        public FNumberObj FSaleOrgId { get; set; }
        public FNumberObj FCustomerID { get; set; }
        public FNumberObj FStockOrgId { get; set; }
        public string FNote { get; set; }
        public SubHeadEntity SubHeadEntity { get; set; }
        public List<FEntity> FEntity { get; set; }
        public bool F_ZXJ_CHECKBOX { get; set; }
        public string F_ZXJ_TEXT1 { get; set; }
        public List<FOutStockTrace> FOutStockTrace { get; set; }
    }

    public class FOutStockTrace
    {
        public string FCarryBillNo { get; set; }
    }

    /// <summary>Sales return (SAL_RETURNSTOCK).</summary>
    public class ReqReturnStock
    {
        public FNumberObj FBillTypeID { get; set; }
        public string FDate { get; set; }
        public FNumberObj FSaleOrgId { get; set; }
        public FNumberObj FRetcustId { get; set; }
        public FNumberObj FStockOrgId { get; set; }
        public SubHeadEntity SubHeadEntity { get; set; }
        public List<FEntity> FEntity { get; set; }
        public bool F_ZXJ_CHECKBOX { get; set; }
        public string F_ZXJ_TEXT2 { get; set; }
    }

    /// <summary>Miscellaneous receipt (STK_MISCELLANEOUS).</summary>
    public class ReqMisCellaneous
    {
        public FNumberObj FBillTypeID { get; set; }
        public FNumberObj FStockOrgId { get; set; }
        public string FDate { get; set; }
        public string FStockDirect { get; set; }
        public string FNote { get; set; }
        public List<FEntity> FEntity { get; set; }
        public bool F_ZXJ_CHECKBOX { get; set; }
        public string F_ZXJ_TEXT { get; set; }
        public FNumberObj FDEPTID { get; set; }
    }

    /// <summary>Miscellaneous issue (STK_MisDelivery).</summary>
    public class ReqMisDelivery
    {
        public FNumberObj FBillTypeID { get; set; }
        public FNumberObj FStockOrgId { get; set; }
        public string FDate { get; set; }
        public string FStockDirect { get; set; }
        public string FNote { get; set; }
        public string FBizType { get; set; }
        public List<FEntity> FEntity { get; set; }
        public bool F_ZXJ_CHECKBOX { get; set; }
        public string F_ZXJ_TEXT { get; set; }
        public FNumberObj FDeptId { get; set; }
    }

    /// <summary>Settlement organisation and currency of a sales bill.</summary>
    public class SubHeadEntity
    {
        public FNumberObj FSettleCurrID { get; set; }
        public FNumberObj FSettleOrgID { get; set; }
    }

    /// <summary>One line of a sales or miscellaneous bill; each bill sets the fields it needs.</summary>
    public class FEntity
    {
        public FNumberObj FMaterialID { get; set; }
        public object FAuxPropId { get; set; }
        public FNumberObj FUnitID { get; set; }
        public decimal FRealQty { get; set; }
        public decimal FPrice { get; set; }
        public string FOwnerTypeID { get; set; }
        public FNumberObj FOwnerID { get; set; }
        public FNumberObj FStockID { get; set; }
        public decimal FActQty { get; set; }
        public decimal FQty { get; set; }
        public FNumberObj FReturnType { get; set; }
        public string FDeliveryDate { get; set; }
        public FNumberObj FStockStatusID { get; set; }
        public string FKeeperTypeID { get; set; }
        public FNumberObj FKeeperID { get; set; }
        public FNumberObj FBaseUnitId { get; set; }
    }
}
