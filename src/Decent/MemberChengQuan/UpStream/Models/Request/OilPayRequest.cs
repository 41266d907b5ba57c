namespace Decent.MemberChengQuan.UpStream.Models.Request
{
    /// <summary>
    /// 充油卡请求模型
    /// </summary>
    public class OilPayRequest : BaseRequest
    {
        /// <summary>
        /// 面值(单位元)
        /// </summary>
        public int Price { get; set; }
    }
}
