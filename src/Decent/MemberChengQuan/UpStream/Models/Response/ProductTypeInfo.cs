using Newtonsoft.Json;

namespace Decent.MemberChengQuan.UpStream.Models.Response
{
    /// <summary>
    /// 获取号码分类列表	响应模型
    /// </summary>
    public class ProductTypeInfo
    {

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
    }
}
