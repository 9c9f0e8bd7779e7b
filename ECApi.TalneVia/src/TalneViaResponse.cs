/*
 * Shared result envelope inherited by most response types here, carrying a numeric return code, an
 * error flag, codes and texts.
 */
using System;

namespace ECApi.TalneVia.Entities
{
    [Serializable]
    public class TalneViaResponse
    {
        public int return_code { get; set; }
        public bool prompt_error { get; set; }
        public string error_edesc { get; set; }
        public string error_cdesc { get; set; }
        public string error_code { get; set; }
        public string exeception_message { get; set; }
    }
}
