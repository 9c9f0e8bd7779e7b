// Stand-in for System.Web.HttpRuntime of the .NET Framework web host (not in .NET 10): only the member
// the project reads. Outside a web host the application's path is the program's base directory.
using System;

namespace System.Web
{
    public sealed class HttpRuntime
    {
        public static string AppDomainAppPath
        {
            get { return AppContext.BaseDirectory; }
        }
    }
}
