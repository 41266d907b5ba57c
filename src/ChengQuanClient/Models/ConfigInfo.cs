namespace ChengQuanClient.Models
{
    /// <summary>
    /// 系统所需相关信息
    /// </summary>
    public class ConfigInfo
    {
        /// <summary>
        /// 服务器请求地址
        /// </summary>
        public string ServerUrl { get; set; }

        /// <summary>
        /// 应用Id
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// 密钥
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 异步通知地址
        /// </summary>
        public string NotifyUrl { get; set; }

        /// <summary>
        /// AESkey
        /// </summary>
        public string AesKey { get; set; }

        /// <summary>
        /// aesiv
        /// </summary>
        public string AesIv { get; set; }

        /// <summary>
        /// deskey
        /// </summary>
        public string DesKey { get; set; }
    }
}
