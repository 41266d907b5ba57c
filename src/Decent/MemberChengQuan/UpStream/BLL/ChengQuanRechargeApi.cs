/*
 * Sends recharge and order-query requests to a remote service as HTTP POSTs and returns the parsed
 * JSON reply. Each method takes the same path: put the request fields, the configured app ID and a
 * fresh timestamp into a sorted map, link the map into a string, append "&key=" and the configured
 * key, and take the uppercase MD5 of that as "sign". It then adds the signature to the map, links
 * the map again as the body, posts it to an endpoint under the configured server URL, and
 * deserializes the reply into ResultInfo<RechargeResponse>. The methods keep no state of their own
 * and read only static configuration. Exceptions thrown inside the try become the Message of an
 * otherwise default result.
 */
using ChengQuanClient;
using ChengQuanClient.Common;
using ChengQuanClient.Models;
using ChengQuanClient.Models.Request;
using Decent.MemberChengQuan.UpStream.Models.Request;
using Decent.MemberChengQuan.UpStream.Models.Response;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Decent.MemberChengQuan.UpStream.BLL
{
    /// <summary>
    /// 充值API
    /// </summary>
    public class ChengQuanRechargeApi : ChengQuanUserApi
    {
        /// <summary>
        /// 话费充值
        /// </summary>
        /// <param name="telPayRequest">话费充值参数</param>
        /// <returns>充值返回参数</returns>
        public static ResultInfo<RechargeResponse> TelOrderPay(TelPayRequest telPayRequest)
        {
            // Created before the try so the catch always has an object to write into. On success
            // it is replaced by the deserialized reply, so the method returns this instance only
            // when something threw.
            ResultInfo<RechargeResponse> resultInfo = new ResultInfo<RechargeResponse>();
            try
            {
                // Read once and used only through the map, so the timestamp that is signed is the
                // same one that is sent.
                double timestamp = TopUtils.GetAPITimeStamp();
                // The string.Empty start value is always overwritten before use, since sign is
                // assigned before anything reads it.
                string sign = string.Empty;
                //请求参数字典
                SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>
                {
                    { "app_id", Config.AppId },//应用ID
                    { "notify_url", Config.NotifyUrl },//异步通知地址
                    { "order_no", telPayRequest.OrderNo },//订单编号
                    { "price", telPayRequest.Price.ToString() },//充值金额，单位元
                    { "recharge_number", telPayRequest.RechargeNumber },//充值手机号
                    { "timestamp", timestamp.ToString() },//时间戳
                };
                //参数排序
                string signSource = TopUtils.ParmLink(paramDict);
                // The signature covers every field in the map at this point. A field changed after
                // this line without signing again would make the sent body differ from what was
                // signed.
                sign = TopUtils.Md5Encrypt(signSource + "&key=" + Config.Key).ToUpper();//拼接后进行md5加密并全部转化成大写
                // Added only after signing, so the signature is not part of its own input. The
                // sorted map places "sign" between "recharge_number" and "timestamp", so the body
                // order is app_id, notify_url, order_no, price, recharge_number, sign, timestamp.
                paramDict.Add("sign", sign);
                //请求参数编码
                string paramStr = TopUtils.ParmLink(paramDict, false, true);
                //Post请求
                string htmlStr = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/order/tel/pay", paramStr);
                // The reply must be JSON that fits ResultInfo<RechargeResponse>. A body that
                // cannot be parsed throws and lands in the catch.
                resultInfo = JsonConvert.DeserializeObject<ResultInfo<RechargeResponse>>(htmlStr);
            }
            catch (Exception e)
            {
                // Only Message is set. Every other field keeps the default given by new
                // ResultInfo<RechargeResponse>(), so callers can tell a local failure from a
                // service reply by that state.
                resultInfo.Message = e.Message;
            }
            // A single return point serves both the success path and the error path.
            return resultInfo;
        }

        /// <summary>
        /// 查询订单的信息
        /// </summary>
        /// <param name="queryRechargeOrderRequest">订单查询参数</param>
        /// <returns>订单信息</returns>
        public static ResultInfo<RechargeResponse> GetOrder(QueryRechargeOrderRequest queryRechargeOrderRequest)
        {
            // Same construction pattern as the pay methods, so a caught failure also comes back as
            // a default result with only Message filled in.
            ResultInfo<RechargeResponse> resultInfo = new ResultInfo<RechargeResponse>();
            try
            {
                // The query is signed with its own fresh timestamp, independent of the timestamp
                // used when the order was placed.
                double timestamp = TopUtils.GetAPITimeStamp();
                string sign = string.Empty;
                //请求参数字典
                SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>
                {
                    { "app_id", Config.AppId },//应用ID
                    { "order_no", queryRechargeOrderRequest.OrderNo},//订单编号
                    { "timestamp", timestamp.ToString() },//时间戳
                    { "version", queryRechargeOrderRequest.Version }
                };
                //参数排序
                string signSource = TopUtils.ParmLink(paramDict);
                // Unlike the pay methods, the map has no notify_url. It does carry "version",
                // taken from the request rather than from configuration, so that value is signed
                // too.
                sign = TopUtils.Md5Encrypt(signSource + "&key=" + Config.Key).ToUpper();//拼接后进行md5加密并全部转化成大写
                // After insertion the sorted order is app_id, order_no, sign, timestamp, version,
                // because "sign" sorts before "timestamp".
                paramDict.Add("sign", sign);
                //请求参数编码
                string paramStr = TopUtils.ParmLink(paramDict, false);
                //Post请求
                string htmlStr = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/order/get", paramStr);
                // The reply is read into the same result type the pay methods use, so a query
                // result and a pay result are handled alike.
                resultInfo = JsonConvert.DeserializeObject<ResultInfo<RechargeResponse>>(htmlStr);
            }
            catch (Exception e)
            {
                // For example, a null request throws NullReferenceException when OrderNo is read
                // while the map is built. That exception is caught here and its text is returned
                // as Message.
                resultInfo.Message = e.Message;
            }
            return resultInfo;
        }

        /// <summary>
        /// 直充
        /// </summary>
        /// <param name="rechargePayRequest">直充请求信息</param>
        /// <returns>充值返回参数</returns>
        public static ResultInfo<RechargeResponse> RechargeOrderPay(RechargePayRequest rechargePayRequest)
        {
            // The initial instance is returned only if something in the try throws.
            ResultInfo<RechargeResponse> resultInfo = new ResultInfo<RechargeResponse>();
            try
            {
                // This key is inserted third, but the sorted map still places it after
                // "recharge_number". The signing string therefore does not depend on the order of
                // the initializer.
                double timestamp = TopUtils.GetAPITimeStamp();
                // Overwritten by the MD5 result before it is read.
                string sign = string.Empty;
                //请求参数字典
                SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>
                {
                    { "app_id", Config.AppId },//应用ID
                    { "notify_url", Config.NotifyUrl },//异步通知地址
                    { "timestamp", timestamp.ToString() },//时间戳
                    { "order_no", rechargePayRequest.OrderNo},//订单编号
                    { "product_id", rechargePayRequest.ProductId },//充值的产品ID
                    { "recharge_number", rechargePayRequest.RechargeNumber },//充值的号码
                    { "amount", rechargePayRequest.Amount.ToString() },//金额
                    { "ip", rechargePayRequest.Ip},
                    { "oil_phone_account", rechargePayRequest.OilPhoneAccount},
                    { "version", rechargePayRequest.Version}
                };
                //参数排序
                string signSource = TopUtils.ParmLink(paramDict);
                // The ip, oil_phone_account and version values come straight from the request and
                // are part of the signed string along with amount and product_id.
                sign = TopUtils.Md5Encrypt(signSource + "&key=" + Config.Key).ToUpper();//拼接后进行md5加密并全部转化成大写
                // With "sign" added, the full sorted key order is amount, app_id, ip, notify_url,
                // oil_phone_account, order_no, product_id, recharge_number, sign, timestamp,
                // version.
                paramDict.Add("sign", sign);
                //请求参数编码
                string paramStr = TopUtils.ParmLink(paramDict, false, true);
                //Post请求
                string htmlStr = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/order/directCharge", paramStr);
                // Posted to the directCharge endpoint. The response is parsed into the same
                // ResultInfo<RechargeResponse> as every other method.
                resultInfo = JsonConvert.DeserializeObject<ResultInfo<RechargeResponse>>(htmlStr);
            }
            catch (Exception e)
            {
                // Request-building errors, posting errors and parse errors all end here with only
                // Message set.
                resultInfo.Message = e.Message;
            }
            return resultInfo;
        }

        /// <summary>
        /// 流量支付
        /// </summary>
        /// <param name="gprsPayRequest">gprs请求信息</param>
        /// <returns>gprs支付返回参数</returns>
        [Obsolete("方法已过期",true)]
        public static ResultInfo<RechargeResponse> GprsOrderPay(GprsPayRequest gprsPayRequest)
        {
            ResultInfo<RechargeResponse> resultInfo = new ResultInfo<RechargeResponse>();
            try
            {
                // Fresh timestamp for this request, signed and sent unchanged.
                double timestamp = TopUtils.GetAPITimeStamp();
                string sign = string.Empty;
                //请求参数字典
                SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>
                {
                    { "app_id", Config.AppId },//应用ID
                    { "gprs", gprsPayRequest.Gprs.ToString() },//gprs流量数量
                    { "notify_url", Config.NotifyUrl },//异步通知地址
                    { "order_no", gprsPayRequest.OrderNo},//订单编号
                    { "recharge_number", gprsPayRequest.RechargeNumber },//充值的号码
                    { "timestamp", timestamp.ToString() },//时间戳
                    { "validity_num", gprsPayRequest.ValidityNum.ToString() },//数据有效值
                    { "validity_unit", gprsPayRequest.ValidityUnit}//数据有效范围
                };
                //参数排序
                string signSource = TopUtils.ParmLink(paramDict);
                // The numeric fields gprs and validity_num are turned into text with ToString
                // before signing, so the signed form and the sent form are the same string.
                sign = TopUtils.Md5Encrypt(signSource + "&key=" + Config.Key).ToUpper();//拼接后进行md5加密并全部转化成大写
                // "sign" sorts between "recharge_number" and "timestamp", ahead of the two
                // validity keys.
                paramDict.Add("sign", sign);
                //请求参数编码
                string paramStr = TopUtils.ParmLink(paramDict, false);
                //Post请求
                string htmlStr = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/order/gprs/pay", paramStr);
                // Parsed into the shared result type, with the same failure handling as the other
                // methods.
                resultInfo = JsonConvert.DeserializeObject<ResultInfo<RechargeResponse>>(htmlStr);
            }
            catch (Exception e)
            {
                resultInfo.Message = e.Message;
            }
            return resultInfo;
        }

        /// <summary>
        /// 油卡支付
        /// </summary>
        /// <param name="oilPayRequest">油卡支付参数</param>
        /// <returns>油卡支付返回参数</returns>
        [Obsolete("方法已过期", true)]
        public static ResultInfo<RechargeResponse> OilOrderPay(OilPayRequest oilPayRequest)
        {
            ResultInfo<RechargeResponse> resultInfo = new ResultInfo<RechargeResponse>();
            try
            {
                // Timestamp taken once so the signed and sent values match.
                double timestamp = TopUtils.GetAPITimeStamp();
                string sign = string.Empty;
                //请求参数字典
                SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>
                {
                    { "app_id", Config.AppId },//应用ID
                    { "notify_url", Config.NotifyUrl },//异步通知地址
                    { "order_no", oilPayRequest.OrderNo},//订单编号
                    { "recharge_number", oilPayRequest.RechargeNumber },//充值的号码
                    { "price", oilPayRequest.Price.ToString() },//充值的价格
                    { "timestamp", timestamp.ToString() },//时间戳
                };
                //参数排序
                string signSource = TopUtils.ParmLink(paramDict);
                // The signed fields are app_id, notify_url, order_no, price, recharge_number and
                // timestamp, with price turned into text before signing.
                sign = TopUtils.Md5Encrypt(signSource + "&key=" + Config.Key).ToUpper();//拼接后进行md5加密并全部转化成大写
                paramDict.Add("sign", sign);
                //请求参数编码
                string paramStr = TopUtils.ParmLink(paramDict, false);
                //Post请求
                string htmlStr = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/order/oil/pay", paramStr);
                // Posted to the oil endpoint, and the reply is parsed like all the others.
                resultInfo = JsonConvert.DeserializeObject<ResultInfo<RechargeResponse>>(htmlStr);
            }
            catch (Exception e)
            {
                resultInfo.Message = e.Message;
            }
            return resultInfo;
        }

        /// <summary>
        /// QQ币充值
        /// </summary>
        /// <param name="qqPayRequest">qq请求信息</param>
        /// <returns>qq支付返回参数</returns>
        [Obsolete("方法已过期",true)]
        public static ResultInfo<RechargeResponse> QqOrderPay(QqPayRequest qqPayRequest)
        {
            ResultInfo<RechargeResponse> resultInfo = new ResultInfo<RechargeResponse>();
            try
            {
                // The amount key is listed first here, but the sorted map would order it the same
                // way in any position.
                double timestamp = TopUtils.GetAPITimeStamp();
                string sign = string.Empty;
                //请求参数字典
                SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>
                {
                    { "amount", qqPayRequest.Amount.ToString() },//购买数量，范围1-12000
                    { "app_id", Config.AppId },//应用ID
                    { "notify_url", Config.NotifyUrl },//异步通知地址
                    { "order_no", qqPayRequest.OrderNo},//订单编号
                    { "product_id", qqPayRequest.ProductId },//充值的产品ID
                    { "recharge_number", qqPayRequest.RechargeNumber },//充值的号码
                    { "timestamp", timestamp.ToString() },//时间戳
                };
                //参数排序
                string signSource = TopUtils.ParmLink(paramDict);
                // The signature covers amount, app_id, notify_url, order_no, product_id,
                // recharge_number and timestamp.
                sign = TopUtils.Md5Encrypt(signSource + "&key=" + Config.Key).ToUpper();//拼接后进行md5加密并全部转化成大写
                paramDict.Add("sign", sign);
                //请求参数编码
                string paramStr = TopUtils.ParmLink(paramDict, false);
                //Post请求
                string htmlStr = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/order/qq/pay", paramStr);
                // Any exception from posting or parsing falls through to the catch below.
                resultInfo = JsonConvert.DeserializeObject<ResultInfo<RechargeResponse>>(htmlStr);
            }
            catch (Exception e)
            {
                resultInfo.Message = e.Message;
            }
            return resultInfo;
        }

        /// <summary>
        /// 视频充值
        /// </summary>
        /// <param name="videoPayRequest">视频充值请求信息</param>
        /// <returns>视频充值返回参数</returns>
        [Obsolete("方法已过期", true)]
        public static ResultInfo<RechargeResponse> VideoOrderPay(VideoPayRequest videoPayRequest)
        {
            ResultInfo<RechargeResponse> resultInfo = new ResultInfo<RechargeResponse>();
            try
            {
                // Fresh timestamp, used once in the map.
                double timestamp = TopUtils.GetAPITimeStamp();
                string sign = string.Empty;
                //请求参数字典
                SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>
                {
                    { "app_id", Config.AppId },//应用ID
                    { "notify_url", Config.NotifyUrl },//异步通知地址
                    { "order_no", videoPayRequest.OrderNo},//订单编号
                    { "product_id", videoPayRequest.ProductId },//充值的产品ID
                    { "recharge_number", videoPayRequest.RechargeNumber },//充值的号码
                    { "timestamp", timestamp.ToString() },//时间戳
                };
                //参数排序
                string signSource = TopUtils.ParmLink(paramDict);
                // Same signed field set as the QQ request except amount: app_id, notify_url,
                // order_no, product_id, recharge_number, timestamp.
                sign = TopUtils.Md5Encrypt(signSource + "&key=" + Config.Key).ToUpper();//拼接后进行md5加密并全部转化成大写
                paramDict.Add("sign", sign);
                //请求参数编码
                string paramStr = TopUtils.ParmLink(paramDict, false);
                //Post请求
                string htmlStr = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/order/video/pay", paramStr);
                // Posted to the video endpoint and parsed into the shared result type.
                resultInfo = JsonConvert.DeserializeObject<ResultInfo<RechargeResponse>>(htmlStr);
            }
            catch (Exception e)
            {
                // As in every method here, only Message records the failure.
                resultInfo.Message = e.Message;
            }
            return resultInfo;
        }
    }
}
