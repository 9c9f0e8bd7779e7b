/*
 * Serializable holder for a license id, app key, roles, token string and its integer expiry.
 */
using System;

namespace ECApi.DorteDex.Entities
{
    [Serializable]
    public class APIToken
    {
        public String LicenseId { get; set; }
        public String AppKey { get; set; }
        public String Roles { get; set; }
        public int exp { get; set; }
        public String Token { get; set; }
    }
}
