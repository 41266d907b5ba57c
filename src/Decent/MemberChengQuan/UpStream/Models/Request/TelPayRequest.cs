namespace Decent.MemberChengQuan.UpStream.Models.Request
{
    /// <summary>
    /// 充值话费请求模型
    /// </summary>
    public class TelPayRequest : BaseRequest
    {
        /// <summary>
        /// 面值(单位元)
        /// </summary>
        public int Price { get; set; }
    }
}
