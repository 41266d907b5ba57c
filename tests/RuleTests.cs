/*
 * Checks that a wrong key, a missing config and an unreachable server each come back as a result
 * with a non-7000 code and a message, not as an exception. Also tests two TopUtils helpers
 * directly, without the server.
 */
using System.Collections.Generic;
using ChengQuanClient.Common;
using Decent.MemberChengQuan.UpStream.BLL;
using Decent.MemberChengQuan.UpStream.Models.Request;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The signing and the error paths that every call rests on.
    /// </summary>
    [Collection("server")]
    public class CallErrorTests
    {
        public CallErrorTests(ServerFixture fixture)
        {
            ChengQuanUserApi.Config = fixture.Config();
        }

        [Fact]
        public void A_wrong_key_gets_the_servers_refusal_instead_of_data()
        {
            // Only this test's copy of Config gets the wrong key; the constructor gives the next
            // test a new copy.
            ChengQuanUserApi.Config.Key = "wrong";
            var balance = ChengQuanUserApi.GetBalance();
            var order = ChengQuanCardApi.CouponOrderPay(new CouponOrderRequest { UserOrderNo = "wrong-key", GoodsNo = "F2002", Count = 1 });
            Assert.NotEqual(7000, balance.Code);
            Assert.Null(balance.Data);
            Assert.NotEqual(7000, order.Code);
            Assert.Null(order.Data);
        }

        [Fact]
        public void Without_config_a_call_returns_code_0_and_a_message()
        {
            ChengQuanUserApi.Config = null;
            var balance = ChengQuanUserApi.GetBalance();
            var stock = ChengQuanCardApi.QueryGoodsStock("F2002");
            var tel = ChengQuanRechargeApi.TelOrderPay(new TelPayRequest { OrderNo = "no-config", Price = 10 });
            Assert.Equal((0, 0, 0), (balance.Code, stock.Code, tel.Code));
            Assert.All(new[] { balance.Message, stock.Message, tel.Message }, Assert.NotEmpty);
        }

        [Fact]
        public void A_server_that_cannot_be_reached_gives_code_0_and_a_message()
        {
            // FreePort returns a port it has just released, so nothing is listening there and the
            // connection is refused.
            ChengQuanUserApi.Config.ServerUrl = "http://127.0.0.1:" + ServerFixture.FreePort() + "/";
            var result = ChengQuanCardApi.QueryTicketTypeList();
            Assert.Equal(0, result.Code);
            Assert.NotEmpty(result.Message);
            Assert.Null(result.Data);
        }
    }

    public class TopUtilsTests
    {
        [Fact]
        public void AesDecrypt_returns_empty_on_text_it_cannot_decrypt()
        {
            Assert.Equal(string.Empty, TopUtils.AesDecrypt("not base64!", "a1b2c3d4e5f6g7h8", "0102030405060708"));
            // This second text is valid Base64, so the case gets past decoding and fails in the
            // decryption itself.
            Assert.Equal(string.Empty, TopUtils.AesDecrypt("AAAAAAAAAAAAAAAAAAAAAA==", "a1b2c3d4e5f6g7h8", "0102030405060708"));
        }

        [Fact]
        public void ParmLink_leaves_out_empty_values_only_when_asked()
        {
            // The SortedDictionary hands out its keys in sorted order, and both expected strings
            // follow that order. With true, the empty value and the null value are both left out;
            // by default, both are written with nothing after '='.
            var pairs = new SortedDictionary<string, string> { { "mobile", "" }, { "app_id", "1" }, { "count", null }, { "timestamp", "2" } };
            Assert.Equal("app_id=1&timestamp=2", TopUtils.ParmLink(pairs, true));
            Assert.Equal("app_id=1&count=&mobile=&timestamp=2", TopUtils.ParmLink(pairs));
        }
    }
}
