using Newtonsoft.Json;

namespace Decent.MemberChengQuan.UpStream.Models.Response
{
    /// <summary>
    /// 响应模型
    /// </summary>
    public class RechargeResponse
    {
        /// <summary>
        /// 应用ID	
        /// </summary>
        [JsonProperty("app_id")]
        public string AppId { get; set; }

        /// <summary>
        /// 订单号	
        /// </summary>
        [JsonProperty("order_no")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 充值号	
        /// </summary>
        [JsonProperty("recharge_number")]
        public string RechargeNumber { get; set; }

        /// <summary>
        /// 充值价格	元
        /// </summary>
        [JsonProperty("consume_amount")]
        public decimal ConsumeAmount { get; set; }

        /// <summary>
        /// 开始时间 
        /// </summary>
        [JsonProperty("start_time")]
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间	
        /// </summary>
        [JsonProperty("end_time")]
        public string EndTime { get; set; }

        /// <summary>
        /// 状态	
        /// </summary>
        [JsonProperty("state")]
        public string State { get; set; }
    }
}
