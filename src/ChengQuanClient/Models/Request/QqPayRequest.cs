/*
 * Request for a paid order carrying a product code and an amount in cents.
 */
namespace ChengQuanClient.Models.Request
{
    public class QqPayRequest : Decent.MemberChengQuan.UpStream.Models.Request.BaseRequest
    {
        /// <summary>
        /// 产品编码,由应用提供的固定产品编号
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 订单金额(单位分)
        /// </summary>
        public int Amount { get; set; }
    }
}
