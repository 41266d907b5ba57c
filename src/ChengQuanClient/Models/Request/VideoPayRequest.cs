/*
 * Request that adds only a product code to the base order fields.
 */
namespace ChengQuanClient.Models.Request
{
    public class VideoPayRequest : Decent.MemberChengQuan.UpStream.Models.Request.BaseRequest
    {
        /// <summary>
        /// 产品编码,由应用提供的固定产品编号
        /// </summary>
        public string ProductId { get; set; }        
    }
}
