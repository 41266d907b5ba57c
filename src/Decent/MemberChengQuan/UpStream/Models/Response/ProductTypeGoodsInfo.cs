using Newtonsoft.Json;

namespace Decent.MemberChengQuan.UpStream.Models.Response
{
    /// <summary>
    /// 获取某个产品某个分类下的商品
    /// </summary>
    public class ProductTypeGoodsInfo
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        [JsonProperty("goods_no")]
        public string GoodsNo { get; set; }

        /// <summary>
        /// 结算价 保留3位小数
        /// </summary>
        [JsonProperty("price")]
        public decimal Price { get; set; }

        /// <summary>
        /// 官方价 保留4位小数
        /// </summary>
        [JsonProperty("official_price")]
        public decimal OfficialPrice { get; set; }

        /// <summary>
        /// 产品商品分类ID
        /// </summary>
        [JsonProperty("goods_type_id")]
        public int GoodsTypeId { get; set; }

        /// <summary>
        /// 产品商品分类名称
        /// </summary>
        [JsonProperty("goods_type_name")]
        public string GoodsTypeName { get; set; }

        /// <summary>
        /// 销售状态 0关闭 1 开启
        /// </summary>
        [JsonProperty("sell_status")]
        public int SellStatus { get; set; }
    }
}
