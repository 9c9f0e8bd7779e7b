/*
 * Plain holder of Qimen endpoint settings: URL, app key and secret, session key, customer id and
 * target app key.
 */
namespace ECApi.Base.Entity
{
    public class QimenApiInfo
    {
        public string Url { get; set; }
        public string AppKey { get; set; }
        public string  AppSecret { get; set; }
        public string SessionKey { get; set; }
        public string CustomerId { get; set; }
        public string TargetAppKey { get; set; }
    }
}
