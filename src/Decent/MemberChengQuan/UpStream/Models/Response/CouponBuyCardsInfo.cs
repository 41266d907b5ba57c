using Newtonsoft.Json;

namespace Decent.MemberChengQuan.UpStream.Models.Response
{
    /// <summary>
    /// 下单出劵查询的响应模型
    /// </summary>
    public class CouponBuyCardsInfo
    {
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

        /// <summary>
        /// 订单状态
        /// </summary>
        [JsonProperty("state")]
        public string State { get; set; }

        /// <summary>
        /// 价格(元)	
        /// </summary>
        [JsonProperty("price")]
        public string Price { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        [JsonProperty("goods_no")]
        public string GoodsNo { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty("goods_name")]
        public string GoodsName { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        [JsonProperty("goods_type")]
        public string GoodsType { get; set; }

        /// <summary>
        /// 商品号码
        /// </summary>
        [JsonProperty("goods_number")]
        public string GoodsNumber { get; set; }

        /// <summary>
        /// 商品密码
        /// </summary>
        [JsonProperty("goods_password")]
        public string GoodsPassword { get; set; }

        /// <summary>
        /// 商品链接 / 商品充值链接
        /// </summary>
        [JsonProperty("goods_link")]
        public string GoodsLink { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        [JsonProperty("create_time")]
        public string CreateTime { get; set; }

        /// <summary>
        /// 完成时间
        /// </summary>
        [JsonProperty("complete_time")]
        public string CompleteTime { get; set; }

        /// <summary>
        /// 生效时间
        /// </summary>
        [JsonProperty("effective_time")]
        public string EffectiveTime { get; set; }
    }
}
