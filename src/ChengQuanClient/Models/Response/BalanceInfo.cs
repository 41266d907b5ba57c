/*
 * Balance reply, mapped from the JSON fields "app_id" and "balance" by Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace ChengQuanClient.Models.Response
{
    public class BalanceInfo
    {
        /// <summary>
        /// 应用ID
        /// </summary>
        [JsonProperty("app_id")]
        public string AppId { get; set; }
        /// <summary>
        /// 余额
        /// </summary>
        [JsonProperty("balance")]
        public string Balance { get; set; }
    }
}
