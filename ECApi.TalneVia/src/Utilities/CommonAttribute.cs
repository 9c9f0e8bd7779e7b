using System;

namespace ECApi.TalneVia.Utilities
{
    /// <summary>
    /// The identity (ident, name) that every PDIS request sends. These are the installation's
    /// settings: placeholders here, as in the other parts' CommonAttribute, for the installation
    /// to fill in.
    /// </summary>
    public class CommonAttribute
    {
        public static String PDIS_Ident = "YOUR_PDIS_IDENT";

        public static String PDIS_Name = "YOUR_PDIS_NAME";
    }
}
