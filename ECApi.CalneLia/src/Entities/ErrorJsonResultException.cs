/*
 * Exception that carries the failed API result, so handlers can read its error fields along with
 * the message and inner exception.
 */
using System;

namespace ECApi.CalneLia.Entities
{
   public class ErrorJsonResultException : ApplicationException
    {
        public GyJsonResult JsonResult { get; set; }

        public ErrorJsonResultException(string message, Exception inner, GyJsonResult jsonResult)
            : base(message, inner)
        {
            JsonResult = jsonResult;
        }
    }
}
