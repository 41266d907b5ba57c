// A caller of the library: goes through the ten calls once against the server whose URL is the first
// argument, such as the stand-in of stubs/UpStreamServer at http://127.0.0.1:5080/.
using System;
using ChengQuanClient.Models;
using ChengQuanClient.Models.Request;
using Decent.MemberChengQuan.UpStream.BLL;
using Decent.MemberChengQuan.UpStream.Models.Request;
using Newtonsoft.Json;

// The stand-in's credentials, from stubs/UpStreamServer/settings.json.
ChengQuanUserApi.Config = new ConfigInfo
{
    ServerUrl = args[0],
    AppId = "10000001",
    Key = "7f3c2a9b5d8e4f6a1b0c9d8e7f6a5b4c",
    AesKey = "a1i7z9g9m8a1f3s3",
    AesIv = "0102030405060708",
    NotifyUrl = "http://localhost/notify",
};
// A timestamp down to milliseconds; the C, T and D prefixes below give the coupon order, the
// top-up and the direct charge each its own number.
string orderNo = DateTime.Now.ToString("yyyyMMddHHmmssfff");
const string phone = "13800138000";

var balance = ChengQuanUserApi.GetBalance();
Print("GetBalance", balance);
// 7000 is the success code; any other answer, such as a wrong key or an unreachable server, ends
// the run before an order is placed.
if (balance.Code != 7000)
    return;
var types = ChengQuanCardApi.QueryTicketTypeList();
Print("QueryTicketTypeList", types);
// Takes the first type and then its first goods, so both lists must have at least one entry, or
// the indexing throws.
var goods = ChengQuanCardApi.QueryTicketTypeGoodsList(types.Data[0].GoodsTypeId.ToString());
Print("QueryTicketTypeGoodsList", goods);
string goodsNo = goods.Data[0].GoodsNo;
Print("QueryGoodsStock", ChengQuanCardApi.QueryGoodsStock(goodsNo));
Print("QueryGoodsNotes", ChengQuanCardApi.QueryGoodsNotes(goodsNo));
Print("CouponOrderPay", ChengQuanCardApi.CouponOrderPay(new CouponOrderRequest { UserOrderNo = "C" + orderNo, GoodsNo = goodsNo, Count = 2, Mobile = phone }));
// Looks the coupon order up by the same "C" number it was placed with.
Print("CouponCardOrderQuery", ChengQuanCardApi.CouponCardOrderQuery("C" + orderNo));
Print("TelOrderPay", ChengQuanRechargeApi.TelOrderPay(new TelPayRequest { OrderNo = "T" + orderNo, Price = 50, RechargeNumber = phone }));
Print("RechargeOrderPay", ChengQuanRechargeApi.RechargeOrderPay(new RechargePayRequest { OrderNo = "D" + orderNo, ProductId = "VIP30", Amount = 1, RechargeNumber = phone }));
// Finds the direct charge by its "D" number.
Print("GetOrder", ChengQuanRechargeApi.GetOrder(new QueryRechargeOrderRequest { OrderNo = "D" + orderNo }));
// Read again, this balance shows what the three orders cost.
Print("GetBalance", ChengQuanUserApi.GetBalance());

static void Print(string call, object result) => Console.WriteLine(call + ": " + JsonConvert.SerializeObject(result));
