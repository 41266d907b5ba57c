namespace Decent.MemberChengQuan.UpStream.Models.Request
{
    /// <summary>
    /// 充流量请求模型
    /// </summary>
    public class GprsPayRequest : BaseRequest
    {
        /// <summary>
        /// 流量值
        /// </summary>
        public int Gprs { get; set; }

        /// <summary>
        /// 有效期单位
        /// </summary>
        public string ValidityUnit { get; set; }

        /// <summary>
        /// 有效期
        /// </summary>
        public int ValidityNum { get; set; }


    }
}
