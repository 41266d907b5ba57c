/*
 * Wraps the upstream coupon and ticket-card HTTP endpoints as static calls that each return a
 * ResultInfo envelope, catching exceptions into its Message. Each method takes one timestamp from
 * TopUtils and builds a signing string with its parameters in alphabetical key order followed by
 * the shared key. It MD5-hashes that string and uppercases the digest as sign. It then POSTs the
 * form-style parameters to Config.ServerUrl plus an endpoint path and deserializes the JSON reply
 * with Newtonsoft.Json. The coupon order calls AES-decrypt individual card fields, while the older
 * ticket calls AES-decrypt the whole Data string before parsing it. All of them read the static
 * Config inherited from ChengQuanUserApi, so it must be assigned before any call.
 */
using ChengQuanClient.Common;
using ChengQuanClient.Models;
using ChengQuanClient.Models.Request;
using ChengQuanClient.Models.Response;
using Decent.MemberChengQuan.UpStream.Models.Request;
using Decent.MemberChengQuan.UpStream.Models.Response;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Decent.MemberChengQuan.UpStream.BLL
{
    /// <summary>
    /// Adds the card and coupon calls on top of ChengQuanUserApi, so they share its static Config;
    /// every member is static and the class keeps no other state.
    /// </summary>
    public class ChengQuanCardApi : ChengQuanUserApi
    {
        /// <summary>
        /// 查询库存
        /// </summary>
        /// <param name="goodsNo"></param>
        /// <returns></returns>
        public static ResultInfo<CouponStockInfo> QueryGoodsStock(string goodsNo)
        {
            // Created up front so the catch block has an object to write Message into when the
            // request or parsing fails before a reply is assigned; Code is then left untouched.
            var result = new ResultInfo<CouponStockInfo>();
            try
            {
                // The same time value goes into both the signed string and the request body, so
                // the server can recompute the identical digest; reading the clock twice could
                // make the two disagree.
                double time = TopUtils.GetAPITimeStamp();
                // The signing string is app_id, goods_no and timestamp in alphabetical key order,
                // then &key= with the secret; the MD5 hex digest is uppercased, so a digest
                // beginning "ab12" is sent as "AB12".
                string csign = TopUtils.Md5Encrypt(string.Format("app_id={0}&goods_no={1}&timestamp={2}&key={3}", Config.AppId, goodsNo, time, Config.Key)).ToUpper();
                // The body repeats the signed fields but swaps key for sign, so the secret itself
                // is not part of the request.
                string requestString = string.Format("app_id={0}&goods_no={1}&timestamp={2}&sign={3}", Config.AppId, goodsNo, time, csign);
                // Trim('/') strips slashes from both ends of the configured base, so a base ending
                // in "/" still joins the path with exactly one separator.
                string reqUrl = $"{Config.ServerUrl.Trim('/')}/coupon/goods/stock";
                string retString = TopUtils.PostHtml(reqUrl, requestString);
                // The server's reply replaces the pre-created result wholesale, so Code, Message
                // and Data all come from the returned JSON.
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<CouponStockInfo>>(retString);
            }
            catch (Exception ex)
            {
                // Only the exception message is kept here, whereas GetBalance in the base class
                // stores the full ToString output.
                result.Message = ex.Message;
            }
            return result;

        }
        /// <summary>
        /// 获取入券卡密需要提前准备的密码（字典）
        /// </summary>
        /// <param name="goodsNo"></param>
        /// <returns></returns>
        public static ResultInfo<string> QueryGoodsNotes(string goodsNo)
        {
            var result = new ResultInfo<string>();
            try
            {
                double time = TopUtils.GetAPITimeStamp();
                string csign = TopUtils.Md5Encrypt(string.Format("app_id={0}&goods_no={1}&timestamp={2}&key={3}", Config.AppId, goodsNo, time, Config.Key)).ToUpper();
                string requestString = string.Format("app_id={0}&goods_no={1}&timestamp={2}&sign={3}", Config.AppId, goodsNo, time, csign);
                // Same signing and request layout as QueryGoodsStock; only the endpoint path and
                // the Data type, a plain string, differ.
                string retString = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/coupon/goods/notes", requestString);
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<string>>(retString);
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;

        }
        /// <summary>
        /// 下单(会员等级 入会优惠券)
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<List<CouponBuyCardsInfo>> CouponOrderPay(CouponOrderRequest couponOrderRequest)
        {
            var result = new ResultInfo<List<CouponBuyCardsInfo>>();
            try
            {
                double time = TopUtils.GetAPITimeStamp();
                string csign = string.Empty;

                // SortedDictionary enumerates its keys in sorted order, so the pairs come out as
                // app_id, count, goods_no, mobile, timestamp, user_order_no whatever the insertion
                // order. Mobile is added even when null or empty.
                SortedDictionary<string, string> dic = new SortedDictionary<string, string>();
                dic.Add("app_id", Config.AppId);
                dic.Add("timestamp", time.ToString());
                dic.Add("user_order_no", couponOrderRequest.UserOrderNo);
                dic.Add("goods_no", couponOrderRequest.GoodsNo);
                dic.Add("count", couponOrderRequest.Count.ToString());
                dic.Add("mobile", couponOrderRequest.Mobile);

                // The sorted pairs are joined before sign exists, so sign is not part of its own
                // input.
                string signStr = TopUtils.ParmLink(dic, true);
                // The secret is appended last, after the sorted pairs, matching the hand-built
                // strings in the other methods.
                csign = TopUtils.Md5Encrypt(signStr + "&key=" + Config.Key).ToUpper();
                dic.Add("sign", csign);
                // Joined again after sign is added, so the request carries every signed field plus
                // the digest.
                string requestString = TopUtils.ParmLink(dic, true);
                string retString = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/coupon/order/pay", requestString);
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<List<CouponBuyCardsInfo>>>(retString);
                // Card fields are decrypted only when Code is 7000; for any other code Data is
                // returned exactly as received.
                if (result.Code == 7000)
                {
                    foreach (var item in result.Data)
                    {
                        // GoodsPassword and GoodsLink are decrypted in place with the configured
                        // AES key and IV, each only when non-empty, so null or empty values pass
                        // through unchanged; if decryption throws, the catch sets Message on the
                        // already-deserialized result, keeping the server's Code.
                        if (!string.IsNullOrEmpty(item.GoodsPassword))
                        {
                            item.GoodsPassword = TopUtils.AesDecrypt(item.GoodsPassword, Config.AesKey, Config.AesIv);
                        }
                        if (!string.IsNullOrEmpty(item.GoodsLink))
                        {
                            item.GoodsLink = TopUtils.AesDecrypt(item.GoodsLink, Config.AesKey, Config.AesIv);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// 查询下单结果(会员等级 入会优惠券)
        /// </summary>
        /// <param name="userOrderNo"></param>
        /// <returns></returns>
        public static ResultInfo<List<CouponBuyCardsInfo>> CouponCardOrderQuery(string userOrderNo)
        {
            var result = new ResultInfo<List<CouponBuyCardsInfo>>();
            try
            {
                double time = TopUtils.GetAPITimeStamp();
                string csign = TopUtils.Md5Encrypt(string.Format("app_id={0}&timestamp={1}&user_order_no={2}&key={3}", Config.AppId, time, userOrderNo, Config.Key)).ToUpper();
                string requestString = string.Format("app_id={0}&timestamp={1}&user_order_no={2}&sign={3}", Config.AppId, time, userOrderNo, csign);
                string retString = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/coupon/order/query", requestString);
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<List<CouponBuyCardsInfo>>>(retString);
                // Same per-item decryption as CouponOrderPay, so both calls return the card fields
                // in the same decrypted form.
                if (result.Code == 7000)
                {
                    foreach (var item in result.Data)
                    {
                        if (!string.IsNullOrEmpty(item.GoodsPassword))
                        {
                            item.GoodsPassword = TopUtils.AesDecrypt(item.GoodsPassword, Config.AesKey, Config.AesIv);
                        }
                        if (!string.IsNullOrEmpty(item.GoodsLink))
                        {
                            item.GoodsLink = TopUtils.AesDecrypt(item.GoodsLink, Config.AesKey, Config.AesIv);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// 获取门票卡类型列表
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<List<ProductTypeInfo>> QueryTicketTypeList()
        {
            var result = new ResultInfo<List<ProductTypeInfo>>();
            try
            {
                double time = TopUtils.GetAPITimeStamp();
                // Only app_id and timestamp are signed, since listing types takes no other input.
                string csign = TopUtils.Md5Encrypt(string.Format("app_id={0}&timestamp={1}&key={2}", Config.AppId, time, Config.Key)).ToUpper();
                string requestString = string.Format("app_id={0}&timestamp={1}&sign={2}", Config.AppId, time, csign);
                string retString = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/coupon/type/list", requestString);
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<List<ProductTypeInfo>>>(retString);
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }



        /// <summary>
        ///根据类型获取门票卡
        /// </summary>
        /// <param name="goodsTypeId">类型编号</param>
        /// <returns></returns>
        public static ResultInfo<List<ProductTypeGoodsInfo>> QueryTicketTypeGoodsList(string goodsTypeId)
        {
            var result = new ResultInfo<List<ProductTypeGoodsInfo>>();
            try
            {
                double time = TopUtils.GetAPITimeStamp();
                // goods_type_id sorts between app_id and timestamp, which is why it sits in the
                // middle of both strings.
                string csign = TopUtils.Md5Encrypt(string.Format("app_id={0}&goods_type_id={1}&timestamp={2}&key={3}", Config.AppId, goodsTypeId, time, Config.Key)).ToUpper();
                string requestString = string.Format("app_id={0}&goods_type_id={1}&timestamp={2}&sign={3}", Config.AppId, goodsTypeId, time, csign);
                string retString = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/coupon/type/goods/list", requestString);
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<List<ProductTypeGoodsInfo>>>(retString);
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }



        /// <summary>
        /// 获取门票卡列表
        /// </summary>
        /// <returns></returns>
        [Obsolete("方法已过期", true)]
        public static ResultInfo<List<ProductInfo>> CardGoodsQuery()
        {
            // Obsolete with error set to true makes any direct call to this method a compile
            // error.
            var result = new ResultInfo<List<ProductInfo>>();
            try
            {
                double time = TopUtils.GetAPITimeStamp();
                string csign = TopUtils.Md5Encrypt(string.Format("app_id={0}&timestamp={1}&key={2}", Config.AppId, time, Config.Key)).ToUpper();
                string requestString = string.Format("app_id={0}&timestamp={1}&sign={2}", Config.AppId, time, csign);
                string retString = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/ticket/goods/list", requestString);
                // The legacy ticket endpoints return Data as one encrypted string, so the reply is
                // first read as ResultInfo<string> and converted afterwards.
                var temResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<string>>(retString);
                if (temResult.Code == 7000)
                {
                    // Data is AES-decrypted with the configured key and IV and the plaintext
                    // parsed as the product list JSON; for any other code Data stays unset.
                    result.Data = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ProductInfo>>(TopUtils.AesDecrypt(temResult.Data, Config.AesKey, Config.AesIv));
                }
                // Code and Message are copied even for a code other than 7000, so callers see the
                // server's status; if decryption or parsing throws, the catch runs before these
                // lines and only Message is set.
                result.Code = temResult.Code;
                result.Message = temResult.Message;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// 下单
        /// </summary>
        /// <param name="cardOrderRequest"></param>
        /// <returns></returns>
        [Obsolete("方法已过期", true)]
        public static ResultInfo<List<BuyCardsInfo>> CardOrderPay(CardOrderRequest cardOrderRequest)
        {
            var result = new ResultInfo<List<BuyCardsInfo>>();
            try
            {
                double time = TopUtils.GetAPITimeStamp();
                // When Mobile is empty the signed string leaves mobile out entirely; otherwise
                // mobile slots in alphabetically between goods_no and timestamp.
                string sign = string.Format("app_id={0}&count={1}&goods_no={2}&timestamp={3}&user_order_no={4}&key={5}", Config.AppId, cardOrderRequest.Count, cardOrderRequest.GoodsNo, time, cardOrderRequest.UserOrderNo, Config.Key);
                if (!string.IsNullOrEmpty(cardOrderRequest.Mobile))
                {
                    sign = string.Format("app_id={0}&count={1}&goods_no={2}&mobile={3}&timestamp={4}&user_order_no={5}&key={6}", Config.AppId, cardOrderRequest.Count, cardOrderRequest.GoodsNo, cardOrderRequest.Mobile, time, cardOrderRequest.UserOrderNo, Config.Key);
                }
                string csign = TopUtils.Md5Encrypt(sign).ToUpper();
                // The body always carries a mobile field, empty when no number was given, and
                // orders its fields differently from the signed string.
                string requestString = string.Format("app_id={0}&count={1}&goods_no={2}&timestamp={3}&user_order_no={4}&mobile={5}&sign={6}", Config.AppId, cardOrderRequest.Count, cardOrderRequest.GoodsNo, time, cardOrderRequest.UserOrderNo, cardOrderRequest.Mobile, csign);
                string retString = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/ticket/order/pay", requestString);
                var temResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<string>>(retString);
                if (temResult.Code == 7000)
                {
                    // Same decrypt-then-parse step as CardGoodsQuery, here into bought card
                    // records.
                    result.Data = Newtonsoft.Json.JsonConvert.DeserializeObject<List<BuyCardsInfo>>(TopUtils.AesDecrypt(temResult.Data, Config.AesKey, Config.AesIv));
                }
                result.Code = temResult.Code;
                result.Message = temResult.Message;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// 查询结果
        /// </summary>
        /// <param name="userOrderNo"></param>
        /// <returns></returns>
        [Obsolete("方法已过期", true)]
        public static ResultInfo<List<BuyCardsInfo>> CardOrderQuery(string userOrderNo)
        {
            var result = new ResultInfo<List<BuyCardsInfo>>();
            try
            {
                double time = TopUtils.GetAPITimeStamp();
                // Signed and sent like CouponCardOrderQuery, but against the ticket endpoint, and
                // the reply Data arrives as one encrypted string.
                string csign = TopUtils.Md5Encrypt(string.Format("app_id={0}&timestamp={1}&user_order_no={2}&key={3}", Config.AppId, time, userOrderNo, Config.Key)).ToUpper();
                string requestString = string.Format("app_id={0}&timestamp={1}&user_order_no={2}&sign={3}", Config.AppId, time, userOrderNo, csign);
                string retString = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/ticket/order/query", requestString);
                var temResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<string>>(retString);
                if (temResult.Code == 7000)
                {
                    result.Data = Newtonsoft.Json.JsonConvert.DeserializeObject<List<BuyCardsInfo>>(TopUtils.AesDecrypt(temResult.Data, Config.AesKey, Config.AesIv));
                }
                result.Code = temResult.Code;
                result.Message = temResult.Message;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// 指定门票卡商家价格查询
        /// </summary>
        /// <param name="goodsNo"></param>
        /// <returns></returns>
        [Obsolete("方法已过期", true)]
        public static ResultInfo<PriceInfo> QueryGoodsPrice(string goodsNo)
        {
            var result = new ResultInfo<PriceInfo>();
            try
            {
                double time = TopUtils.GetAPITimeStamp();
                string csign = TopUtils.Md5Encrypt(string.Format("app_id={0}&goods_no={1}&timestamp={2}&key={3}", Config.AppId, goodsNo, time, Config.Key)).ToUpper();
                string requestString = string.Format("app_id={0}&goods_no={1}&timestamp={2}&sign={3}", Config.AppId, goodsNo, time, csign);
                string retString = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/ticket/goods/price", requestString);
                var temResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<string>>(retString);
                if (temResult.Code == 7000)
                {
                    // The decrypted Data holds a single price object rather than a list.
                    result.Data = Newtonsoft.Json.JsonConvert.DeserializeObject<PriceInfo>(TopUtils.AesDecrypt(temResult.Data, Config.AesKey, Config.AesIv));
                }
                result.Code = temResult.Code;
                result.Message = temResult.Message;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;

        }
        /// <summary>
        /// 条码兑换查询明细
        /// </summary>
        /// <param name="cardPassword"></param>
        /// <returns></returns>
        [Obsolete("方法已过期", true)]
        public static ResultInfo<ProductListInfo> QueryProductList(string cardPassword)
        {
            var result = new ResultInfo<ProductListInfo>();
            try
            {
                double time = TopUtils.GetAPITimeStamp();
                // The card password is DES-encrypted with DesKey first, and that encrypted form,
                // not the plain one, is both signed and sent.
                string cardPwd = TopUtils.DesEncrypt(cardPassword, Config.DesKey);
                string csign = TopUtils.Md5Encrypt(string.Format("app_id={0}&card_password={1}&timestamp={2}&key={3}", Config.AppId, cardPwd, time, Config.Key)).ToUpper();
                string requestString = string.Format("app_id={0}&card_password={1}&timestamp={2}&sign={3}", Config.AppId, cardPwd, time, csign);
                string retString = TopUtils.PostHtml(Config.ServerUrl.Trim('/') + "/exchange/queryProductList", requestString);
                var temResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultInfo<string>>(retString);
                if (temResult.Code == 7000)
                {
                    // Unlike the other legacy calls, Data here is parsed directly as JSON with no
                    // AES step.
                    result.Data = Newtonsoft.Json.JsonConvert.DeserializeObject<ProductListInfo>(temResult.Data);
                }
                result.Code = temResult.Code;
                result.Message = temResult.Message;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }
    }
}
