namespace Decent.MemberChengQuan.UpStream.Models.Request
{
    public class CouponOrderRequest
    {
        /// <summary>
        /// 充值号
        /// </summary>
        public string UserOrderNo { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public string GoodsNo { get; set; }

        /// <summary>
        /// 购买数量
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// 号码
        /// </summary>
        public string Mobile { get; set; }
    }
}
