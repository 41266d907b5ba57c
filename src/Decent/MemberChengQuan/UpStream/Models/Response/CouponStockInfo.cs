using Newtonsoft.Json;

namespace Decent.MemberChengQuan.UpStream.Models.Response
{
    /// <summary>
    /// 劵码库存响应模型
    /// </summary>
    public class CouponStockInfo
    {
        /// <summary>
        /// 商品编号	
        /// </summary>
        [JsonProperty("goods_no")]
        public string GoodsNo { get; set; }

        /// <summary>
        /// 商品名称	
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// 库存数量
        /// </summary>
        [JsonProperty("stock_num")]
        public int StockNum { get; set; }
    }
}
