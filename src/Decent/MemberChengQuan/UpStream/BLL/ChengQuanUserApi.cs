/*
 * Holds the static Config that every call here and in ChengQuanCardApi reads, and queries the
 * account balance with the same timestamp, MD5 sign and POST pattern.
 */
using ChengQuanClient.Common;
using ChengQuanClient.Models;
using ChengQuanClient.Models.Response;
using System;

namespace Decent.MemberChengQuan.UpStream.BLL
{
    /// <summary>
    /// Config is a settable static, so one configuration is shared process-wide and must be set
    /// before any call.
    /// </summary>
    public class ChengQuanUserApi
    {
        /// <summary>
        /// 城权配置信息
        /// </summary>
        public static ConfigInfo Config { get; set; }
        /// <summary>
        /// 余额查询
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<BalanceInfo> GetBalance()
        {
            ResultInfo<BalanceInfo> result = new ResultInfo<BalanceInfo>();
            try
            {
                double time = TopUtils.GetAPITimeStamp();
                string csign = TopUtils.Md5Encrypt(string.Format("app_id={0}&timestamp={1}&key={2}", Config.AppId, time, Config.Key)).ToUpper();
                string requestString = string.Format("app_id={0}&timestamp={1}&sign={2}", Config.AppId, time, csign);
                string retString = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/user/balance/get", requestString);
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<BalanceInfo>>(retString);
            }
            catch (Exception ex)
            {
                // Unlike the card calls, the full exception text including the stack trace is
                // returned.
                result.Message = ex.ToString();
            }
            return result;
        }
    }
}
