using Newtonsoft.Json;

namespace ChengQuanClient.Models.Response
{
    public class BuyCardsInfo
    {
        /// <summary>
        /// 下单时间
        /// </summary>
        [JsonProperty("create_time")]
        public string CreateTime { get; set; }

        /// <summary>
        /// 生效时间
        /// </summary>
        [JsonProperty("effective_time")]
        public string EffectiveTime { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty("goods")]
        public string Goods { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        [JsonProperty("goods_no")]
        public string GoodsNo { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [JsonProperty("order_no")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 充值号
        /// </summary>
        [JsonProperty("user_order_no")]
        public string UserOrderNo { get; set; }
    }
}
