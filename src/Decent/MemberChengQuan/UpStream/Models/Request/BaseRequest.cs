namespace Decent.MemberChengQuan.UpStream.Models.Request
{
    public class BaseRequest
    {

        /// <summary>
        /// 系统订单号(全局唯一)
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 号码
        /// </summary>
        public string RechargeNumber { get; set; }
    }
}
