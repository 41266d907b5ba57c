using System;

namespace Decent.MemberChengQuan.UpStream.Models.Request
{
    /// <summary>
    /// 充值列表查询请求
    /// </summary>
    public class QueryRechargeOrderRequest
    {
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 充值号
        /// </summary>
        public string RechargeNumber { get; set; }
    }
}
