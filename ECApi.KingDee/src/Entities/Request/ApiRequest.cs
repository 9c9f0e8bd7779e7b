/*
 * Wrap one action on an ERP form as an ApiRequest. Each constructor puts the form id and the
 * action name into serviceType as a query path, and packs a ReqBase carrying the same action and
 * form into ApiData. The caller's parameter object is serialized to JSON first and stored as the
 * string ReqJson, so ApiData holds JSON nested as a string inside JSON. BranchId and billId are
 * left for the caller to set, as the stock adjustment upload does before posting.
 */
using Comradesoft.Cloud.KingDee.Models.Request;
using Newtonsoft.Json;
using System;
using Kingdee.BOS.WebApi.DataEntities;

namespace ECApi.KingDee.Entities.Request {
    /// <summary>
    /// The action name appears twice, in the query path and in ReqBase.Action, and both must change
    /// together; for formId STK_MISCELLANEOUS the path is
    /// kingdee/bill/doaction?FormId=STK_MISCELLANEOUS&amp;Action=Audit.
    /// </summary>
    public class AuditRequest : ApiRequest {
        public AuditRequest(string formId, object apiParam) {
            this.serviceType = "kingdee/bill/doaction?FormId=" + formId + "&Action=Audit";
            ReqBase req = new ReqBase();
            req.Action = "Audit";
            req.FormId = formId;
      
            // apiParam is serialized on its own before the outer ReqBase, so ReqJson is a string
            // rather than a nested object; the stock upload passes an anonymous object with a
            // Numbers list here.
            req.ReqJson = JsonConvert.SerializeObject(apiParam);
            this.ApiData = JsonConvert.SerializeObject(req);
        }
    }

    public class DeleteRequest : ApiRequest {
        public DeleteRequest(string formId, object apiParam) {
            this.serviceType = "kingdee/bill/doaction?FormId=" + formId + "&Action=Delete";
            ReqBase req = new ReqBase();
            req.Action = "Delete";
            req.FormId = formId;
            req.ReqJson = JsonConvert.SerializeObject(apiParam);
            this.ApiData = JsonConvert.SerializeObject(req);
        }
    }

    public class SaveRequest : ApiRequest {
        public SaveRequest(string formId, object apiParam) {
            this.serviceType = "kingdee/bill/doaction?FormId=" + formId + "&Action=Save";
            ReqBase req = new ReqBase();
            req.Action = "Save";
            req.FormId = formId;
            req.ReqJson = JsonConvert.SerializeObject(apiParam);
            this.ApiData = JsonConvert.SerializeObject(req);
        }
    }

    public class SubmitRequest : ApiRequest {
        public SubmitRequest(string formId, object apiParam) {
            this.serviceType = "kingdee/bill/doaction?FormId=" + formId + "&Action=Submit";
            ReqBase req = new ReqBase();
            req.Action = "Submit";
            req.FormId = formId;
            req.ReqJson = JsonConvert.SerializeObject(apiParam);
            this.ApiData = JsonConvert.SerializeObject(req);
        }
    }

    public class ViewRequest : ApiRequest {
        public ViewRequest(string formId, object apiParam) {
            this.serviceType = "kingdee/bill/doaction?FormId=" + formId + "&Action=View";
            ReqBase req = new ReqBase();
            req.Action = "View";
            req.FormId = formId;
            req.ReqJson = JsonConvert.SerializeObject(apiParam);
            this.ApiData = JsonConvert.SerializeObject(req);
        }
    }

    public class QueryRequest : ApiRequest {
        /// <summary>
        /// Unlike the other actions, Query takes a typed QueryParam rather than any object, but it
        /// is serialized the same way.
        /// </summary>
        public QueryRequest(string formId, QueryParam apiParam) {
            this.serviceType = "kingdee/bill/doaction?FormId=" + formId + "&Action=Query";
            ReqBase req = new ReqBase();
            req.Action = "Query";
            req.FormId = formId;
            req.ReqJson = JsonConvert.SerializeObject(apiParam);
            this.ApiData = JsonConvert.SerializeObject(req);
        }
    }
}
