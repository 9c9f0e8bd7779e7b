namespace ECApi.CalneLia.Entities
{
  /// <summary>
  /// Connection settings for one branch; GyJsonRequest takes its app key and session key from here.
  /// </summary>
  public class EntitiesApiInfo
    {
        public string GYURL { get; set; }

        /// <summary>
        /// 应用key
        /// </summary>
        public string Appkey { get; set; }

        /// <summary>
        /// 安全key
        /// </summary>
        public string Secret { get; set; }

        /// <summary>
        /// 用户session
        /// </summary>
        public string Sessionkey { get; set; }
        public long BranchId { get; set; }
    }
}
