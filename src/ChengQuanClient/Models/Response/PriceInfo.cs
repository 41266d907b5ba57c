using Newtonsoft.Json;

namespace ChengQuanClient.Models.Response
{
    public class PriceInfo
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        [JsonProperty("goods_no")]
        public string GoodsNo { get; set; }

        /// <summary>
        /// 号码类型ID
        /// </summary>
        [JsonProperty("goods_type_id")]
        public int GoodsTypeId { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// 结算价(保留3位小数)
        /// </summary>
        [JsonProperty("price")]
        public decimal Price { get; set; }

        /// <summary>
        /// 销售状态(1 开启/0 关闭)
        /// </summary>
        [JsonProperty("sell_status")]
        public int SellStatus { get; set; }

        /// <summary>
        /// 官方价(保留4位小数)
        /// </summary>
        [JsonProperty("official_price")]
        public decimal OfficialPrice { get; set; }
    }
}
