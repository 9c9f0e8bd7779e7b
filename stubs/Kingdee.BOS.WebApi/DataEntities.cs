// Stand-in for the KingDee WebAPI data classes (Kingdee.BOS.WebApi.DataEntities), which no
// package registry serves: only the members that ECApi.KingDee uses. They are plain data that
// is serialised into a request's ReqJson or read back from a reply's RspBody.
using System.Collections.Generic;

namespace Kingdee.BOS.WebApi.DataEntities
{
    /// <summary>A reference to a base-data record by its number: {"FNumber":"..."}.</summary>
    public class FNumberObj
    {
        public string FNumber { get; set; }
    }

    /// <summary>The body of a bill action: the action, the form and the action's parameters as JSON text.</summary>
    public class ReqBase
    {
        public string Action { get; set; }
        public string FormId { get; set; }
        public string ReqJson { get; set; }
    }

    /// <summary>A list query: the reply holds one row per bill, its columns in FieldKeys order.</summary>
    public class QueryParam
    {
        public string FormId { get; set; }
        public string FieldKeys { get; set; }
        public string FilterString { get; set; }
    }

    /// <summary>The parameters of a Save action: the bill to save.</summary>
    public class SaveParam<T>
    {
        public SaveParam(T model)
        {
            Model = model;
        }

        public T Model { get; set; }
    }

    /// <summary>The reply of a Save action.</summary>
    public class SaveResult
    {
        public SaveResultInfo Result { get; set; }
    }

    public class SaveResultInfo
    {
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>Whether an action succeeded, its errors, and the numbers of the bills it made.</summary>
    public class ResponseStatus
    {
        public bool IsSuccess { get; set; }
        public List<RepoError> Errors { get; set; }
        public List<SuccessEntity> SuccessEntitys { get; set; }
    }

    public class SuccessEntity
    {
        public string Number { get; set; }
    }

    public class RepoError
    {
        public string Message { get; set; }
    }
}
