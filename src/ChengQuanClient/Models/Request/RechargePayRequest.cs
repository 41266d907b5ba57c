using Decent.MemberChengQuan.UpStream.Models.Request;
using System;

namespace ChengQuanClient.Models.Request
{
    public class RechargePayRequest : BaseRequest
    {
        /// <summary>
        /// 产品编码,由应用提供的固定产品编号
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 订单金额(单位分)
        /// </summary>
        public int Amount { get; set; }
        /// <summary>
        /// IP
        /// </summary>
        public string Ip { get; set; }
        /// <summary>
        /// 账户
        /// </summary>
        public string OilPhoneAccount { get; set; }
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version { get; set; }
    }
}
