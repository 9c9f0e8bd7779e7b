// Stand-in for the maker's KingDee reply models (Comradesoft.Cloud.KingDee.Models.Response), which
// can't be had: the View reply of a purchase order as ECApi.KingDee PurchaseOrder reads it.
using System;
using System.Collections.Generic;
using Kingdee.BOS.WebApi.DataEntities;
using Newtonsoft.Json.Linq;

namespace Comradesoft.Cloud.KingDee.Models.Response
{
    /// <summary>{"Result":{"ResponseStatus":{...},"Result":{the order}}}</summary>
    public class RspPurchaseOrder
    {
        public RspPurchaseOrderResult Result { get; set; }
    }

    public class RspPurchaseOrderResult
    {
        public ResponseStatus ResponseStatus { get; set; }
        public RspPurchaseOrderResultDetail Result { get; set; }
    }

    public class RspPurchaseOrderResultDetail
    {
        public NumberObj SupplierId { get; set; }
        public DateTime Date { get; set; }
        public string BillNo { get; set; }
        public string ChangeReason { get; set; }
        public List<POOrderEntry> POOrderEntry { get; set; }
    }

    /// <summary>
    /// One order line. AuxPropId holds the line's auxiliary property values keyed "F" + property id,
    /// e.g. {"F100001":{"FNumber":"01"}}; MaterialAuxPty names those properties.
    /// </summary>
    public class POOrderEntry
    {
        public JObject AuxPropId { get; set; }
        public Material MaterialId { get; set; }
        public decimal Price { get; set; }
        public decimal Qty { get; set; }
    }

    public class NumberObj
    {
        public string Number { get; set; }
    }

    public class Material
    {
        public string Number { get; set; }
        public List<MaterialAuxProperty> MaterialAuxPty { get; set; }
    }

    public class MaterialAuxProperty
    {
        public AuxProperty AuxPropertyId { get; set; }
        public int AuxPropertyId_Id { get; set; }
    }

    public class AuxProperty
    {
        public List<LocaleValue> Name { get; set; }
    }

    public class LocaleValue
    {
        public string Value { get; set; }
    }

    public class PropertyObj
    {
        public string FNumber { get; set; }
    }
}
