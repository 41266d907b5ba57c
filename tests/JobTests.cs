using System;
using System.Globalization;
using System.Linq;
using ChengQuanClient.Models.Request;
using Decent.MemberChengQuan.UpStream.BLL;
using Decent.MemberChengQuan.UpStream.Models.Request;
using Decent.MemberChengQuan.UpStream.Models.Response;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One test for each of the ten jobs, through the library against the stand-in server.
    /// </summary>
    [Collection("server")]
    public class JobTests
    {
        /// <summary>
        /// This is the server's own Settings object, and the server lowers Stock in it when a
        /// coupon order is placed, so comparisons with it read the current stock.
        /// </summary>
        readonly Settings settings;

        public JobTests(ServerFixture fixture)
        {
            settings = fixture.Server.Settings;
            // Config is static, and tests in one xunit collection run one at a time, so a fresh
            // copy here undoes changes a previous test made, such as NotifyUrl or Key.
            ChengQuanUserApi.Config = fixture.Config();
        }

        /// <summary>
        /// The "N" format gives 32 hex digits without dashes.
        /// </summary>
        static string NewOrderNo() => Guid.NewGuid().ToString("N");

        [Fact]
        public void GetBalance_goes_down_after_an_order()
        {
            var before = ChengQuanUserApi.GetBalance();
            ChengQuanRechargeApi.TelOrderPay(new TelPayRequest { OrderNo = NewOrderNo(), Price = 10, RechargeNumber = "13800138000" });
            var after = ChengQuanUserApi.GetBalance();
            Assert.Equal((7000, 7000), (before.Code, after.Code));
            Assert.Equal(settings.AppId, after.Data.AppId);
            // The balance comes back as a string with two decimals, so it is parsed with the
            // invariant culture before the difference is checked.
            Assert.Equal(decimal.Parse(before.Data.Balance, CultureInfo.InvariantCulture) - 10, decimal.Parse(after.Data.Balance, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void QueryTicketTypeList_returns_the_goods_types()
        {
            var result = ChengQuanCardApi.QueryTicketTypeList();
            Assert.Equal(7000, result.Code);
            Assert.Equal(settings.GoodsTypes.Select(t => (t.GoodsTypeId, t.GoodsTypeName)), result.Data.Select(t => (t.GoodsTypeId, t.GoodsTypeName)));
        }

        [Fact]
        public void QueryTicketTypeGoodsList_returns_the_goods_of_the_asked_type()
        {
            var result = ChengQuanCardApi.QueryTicketTypeGoodsList("2");
            Assert.Equal(7000, result.Code);
            Assert.Equal(settings.Goods.Where(g => g.GoodsTypeId == 2).Select(g => (g.GoodsNo, g.Name, g.Price)), result.Data.Select(g => (g.GoodsNo, g.Name, g.Price)));
            Assert.All(result.Data, g => Assert.Equal(2, g.GoodsTypeId));
        }

        [Fact]
        public void QueryGoodsStock_returns_the_stock_of_the_asked_goods()
        {
            // No test here buys F2002, and the wrong-key order in CallErrorTests is refused. The
            // expected value is still read from the live settings.
            var result = ChengQuanCardApi.QueryGoodsStock("F2002");
            Assert.Equal(7000, result.Code);
            Assert.Equal("F2002", result.Data.GoodsNo);
            Assert.Equal(settings.Goods.Single(g => g.GoodsNo == "F2002").Stock, result.Data.StockNum);
        }

        [Fact]
        public void QueryGoodsNotes_returns_the_notes_of_the_asked_goods()
        {
            var result = ChengQuanCardApi.QueryGoodsNotes("V1002");
            Assert.Equal(7000, result.Code);
            Assert.Equal(settings.Goods.Single(g => g.GoodsNo == "V1002").Notes, result.Data);
        }

        /// <summary>
        /// The stand-in makes 12-character passwords from [A-Z2-9] and links of the catalogue's link plus the card number.
        /// </summary>
        static void AssertDecrypted(CouponBuyCardsInfo card, string link)
        {
            // Base64 cipher text would not match this pattern, so the check shows that the
            // password came back as plain text.
            Assert.Matches("^[A-Z2-9]{12}$", card.GoodsPassword);
            Assert.Equal(link + "?code=" + card.GoodsNumber, card.GoodsLink);
        }

        [Fact]
        public void CouponOrderPay_returns_cards_with_decrypted_password_and_link()
        {
            string userOrderNo = NewOrderNo();
            var result = ChengQuanCardApi.CouponOrderPay(new CouponOrderRequest { UserOrderNo = userOrderNo, GoodsNo = "F2001", Count = 2, Mobile = "13800138000" });
            Assert.Equal(7000, result.Code);
            Assert.Equal(2, result.Data.Count);
            Assert.All(result.Data, card => Assert.Equal(userOrderNo, card.UserOrderNo));
            Assert.All(result.Data, card => AssertDecrypted(card, "https://coffee.example/coupon"));
        }

        [Fact]
        public void CouponCardOrderQuery_returns_the_cards_of_the_order()
        {
            string userOrderNo = NewOrderNo();
            // No Mobile is given; the order is placed only so that there is something to query.
            var order = ChengQuanCardApi.CouponOrderPay(new CouponOrderRequest { UserOrderNo = userOrderNo, GoodsNo = "V1001", Count = 1 });
            var result = ChengQuanCardApi.CouponCardOrderQuery(userOrderNo);
            Assert.Equal(7000, result.Code);
            var card = Assert.Single(result.Data);
            AssertDecrypted(card, "https://video.example/redeem");
            // The query returns the stored cards of the order, so the number and password must
            // match the ones the pay call gave.
            Assert.Equal((order.Data[0].GoodsNumber, order.Data[0].GoodsPassword), (card.GoodsNumber, card.GoodsPassword));
        }

        [Fact]
        public void TelOrderPay_tops_up_the_phone()
        {
            ChengQuanUserApi.Config.NotifyUrl = "http://localhost/notify?shop=1&type=2";
            string orderNo = NewOrderNo();
            var result = ChengQuanRechargeApi.TelOrderPay(new TelPayRequest { OrderNo = orderNo, Price = 30, RechargeNumber = "13900139000" });
            Assert.Equal(7000, result.Code);
            Assert.Equal((orderNo, "13900139000", 30m), (result.Data.OrderNo, result.Data.RechargeNumber, result.Data.ConsumeAmount));
        }

        [Fact]
        public void RechargeOrderPay_charges_the_product()
        {
            ChengQuanUserApi.Config.NotifyUrl = "http://localhost/notify?shop=1&type=2";
            string orderNo = NewOrderNo();
            var result = ChengQuanRechargeApi.RechargeOrderPay(new RechargePayRequest { OrderNo = orderNo, ProductId = "QB1", Amount = 20, RechargeNumber = "10001" });
            Assert.Equal(7000, result.Code);
            Assert.Equal((orderNo, "10001", 20m), (result.Data.OrderNo, result.Data.RechargeNumber, result.Data.ConsumeAmount));
        }

        [Fact]
        public void GetOrder_finds_a_top_up_and_a_direct_charge()
        {
            // Data is used directly, so a failed pay call leaves it null and the loop below
            // throws.
            var telOrder = ChengQuanRechargeApi.TelOrderPay(new TelPayRequest { OrderNo = NewOrderNo(), Price = 20, RechargeNumber = "13900139000" }).Data;
            var directOrder = ChengQuanRechargeApi.RechargeOrderPay(new RechargePayRequest { OrderNo = NewOrderNo(), ProductId = "VIP30", Amount = 1, RechargeNumber = "10002" }).Data;
            foreach (var order in new[] { telOrder, directOrder })
            {
                var result = ChengQuanRechargeApi.GetOrder(new QueryRechargeOrderRequest { OrderNo = order.OrderNo });
                Assert.Equal(7000, result.Code);
                // Top-ups and direct charges are kept in one store keyed by order number, so
                // GetOrder finds both kinds.
                Assert.Equal((order.OrderNo, order.RechargeNumber, order.ConsumeAmount, order.State), (result.Data.OrderNo, result.Data.RechargeNumber, result.Data.ConsumeAmount, result.Data.State));
            }
        }
    }
}
