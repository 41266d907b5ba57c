/*
 * Product list entry, mapped by Newtonsoft.Json from "product_id", "product_name" and
 * "equity_type"; all three fields are kept as strings exactly as received.
 */
using Newtonsoft.Json;

namespace Decent.MemberChengQuan.UpStream.Models.Response
{
    public class ProductListInfo
    {
        /// <summary>
        /// 商品编号	
        /// </summary>
        [JsonProperty("product_id")]
        public string ProductId { get; set; }

        /// <summary>
        /// 商品名称	
        /// </summary>
        [JsonProperty("product_name")]
        public string ProductName { get; set; }

        /// <summary>
        /// 权益获取方式
        /// </summary>
        [JsonProperty("equity_type")]
        public string EquityType { get; set; }
    }
}
