// Stand-in for the upstream provider's HTTP API server, which can't be had here. It serves the ten
// paths that the library's live calls use, from the catalogue in settings.json beside it, checks
// app_id and the MD5 signature of every request, and keeps its balance, stock and orders in memory
// for the life of the process. It sends no notification to notify_url.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace Stubs
{
    /// <summary>
    /// The answer codes of the stand-in; 7000 is success.
    /// </summary>
    public static class Codes
    {
        public const int Success = 7000;
        public const int WrongAppId = 7101;
        public const int WrongSign = 7102;
        public const int NotFound = 7103;
        public const int NotOnSale = 7104;
        public const int StockTooLow = 7105;
        public const int BalanceTooLow = 7106;
        public const int OrderNoUsed = 7107;
    }

    public class Settings
    {
        public string AppId { get; set; }
        public string Key { get; set; }
        public string AesKey { get; set; }
        public string AesIv { get; set; }
        public decimal Balance { get; set; }
        public List<GoodsType> GoodsTypes { get; set; }
        public List<Goods> Goods { get; set; }
        public List<Product> Products { get; set; }
    }

    public class GoodsType
    {
        public int GoodsTypeId { get; set; }
        public string GoodsTypeName { get; set; }
    }

    public class Goods
    {
        public string GoodsNo { get; set; }
        public string Name { get; set; }
        public int GoodsTypeId { get; set; }
        public decimal Price { get; set; }
        public decimal OfficialPrice { get; set; }
        public int SellStatus { get; set; }
        public int Stock { get; set; }
        public string Notes { get; set; }
        public string Link { get; set; }
    }

    public class Product
    {
        public string ProductId { get; set; }
        public decimal Price { get; set; }
    }

    public record Reply(int Code, string Message, object Data);

    /// <summary>
    /// The stand-in server: Start listens on a loopback URL such as http://127.0.0.1:5080/, Stop ends it.
    /// Requests are served one at a time on one thread, so the state needs no locks.
    /// </summary>
    public class UpStreamServer
    {
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Func<Dictionary<string, string>, Reply>> routes;
        readonly Dictionary<string, List<object>> couponOrders = new Dictionary<string, List<object>>();
        readonly Dictionary<string, object> rechargeOrders = new Dictionary<string, object>();
        decimal balance;
        int orderSequence;

        public Settings Settings { get; }

        public UpStreamServer()
        {
            Settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")), Json);
            balance = Settings.Balance;
            routes = new Dictionary<string, Func<Dictionary<string, string>, Reply>>
            {
                ["/user/balance/get"] = p => Ok(new { Settings.AppId, Balance = balance.ToString("0.00", CultureInfo.InvariantCulture) }),
                ["/coupon/type/list"] = p => Ok(Settings.GoodsTypes),
                ["/coupon/type/goods/list"] = p => Ok(Settings.Goods.Where(g => g.GoodsTypeId.ToString() == p["goods_type_id"]).Select(g => new
                {
                    g.Name, g.GoodsNo, g.Price, g.OfficialPrice, g.GoodsTypeId, GoodsTypeName = TypeName(g), g.SellStatus
                }).ToList()),
                ["/coupon/goods/stock"] = p => WithGoods(p, g => Ok(new { g.GoodsNo, g.Name, StockNum = g.Stock })),
                ["/coupon/goods/notes"] = p => WithGoods(p, g => Ok(g.Notes)),
                ["/coupon/order/pay"] = p => WithGoods(p, g => CouponOrderPay(p, g)),
                ["/coupon/order/query"] = p => couponOrders.TryGetValue(p["user_order_no"], out var cards) ? Ok(cards) : new Reply(Codes.NotFound, "unknown user_order_no", null),
                ["/order/tel/pay"] = p => Recharge(p, decimal.Parse(p["price"], CultureInfo.InvariantCulture)),
                ["/order/directCharge"] = p => Settings.Products.FirstOrDefault(x => x.ProductId == p["product_id"]) is Product product
                    ? Recharge(p, product.Price * int.Parse(p["amount"], CultureInfo.InvariantCulture))
                    : new Reply(Codes.NotFound, "unknown product_id", null),
                ["/order/get"] = p => rechargeOrders.TryGetValue(p["order_no"], out var order) ? Ok(order) : new Reply(Codes.NotFound, "unknown order_no", null),
            };
        }

        public void Start(string url)
        {
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // the listener was stopped
                }
                using HttpListenerResponse response = context.Response;
                string text;
                try
                {
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    Dictionary<string, string> pairs = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
                        .Select(pair => pair.Split('=', 2)).ToDictionary(pair => WebUtility.UrlDecode(pair[0]), pair => pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : "");
                    if (!routes.TryGetValue(context.Request.Url.AbsolutePath, out var route))
                    {
                        response.StatusCode = 404;
                        text = "not found";
                    }
                    else
                    {
                        text = JsonSerializer.Serialize(Check(pairs) ?? route(pairs), Json);
                    }
                }
                catch (Exception ex)
                {
                    response.StatusCode = 500;
                    text = ex.Message;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                response.ContentType = "application/json; charset=utf-8";
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// The decoded pairs, less sign, sorted ordinally, joined with '&amp;', then "&amp;key=" and the
        /// key, MD5, upper-cased, must equal sign; app_id must be the configured one.
        /// </summary>
        Reply Check(Dictionary<string, string> pairs)
        {
            if (!pairs.TryGetValue("app_id", out var appId) || appId != Settings.AppId)
                return new Reply(Codes.WrongAppId, "app_id is not known", null);
            string signSource = string.Join("&", pairs.Where(kv => kv.Key != "sign").OrderBy(kv => kv.Key, StringComparer.Ordinal)
                .Select(kv => kv.Key + "=" + kv.Value)) + "&key=" + Settings.Key;
            string sign = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(signSource)));
            return pairs.TryGetValue("sign", out var given) && given == sign ? null : new Reply(Codes.WrongSign, "sign does not match", null);
        }

        static Reply Ok(object data) => new Reply(Codes.Success, "success", data);

        static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        string TypeName(Goods goods) => Settings.GoodsTypes.FirstOrDefault(t => t.GoodsTypeId == goods.GoodsTypeId)?.GoodsTypeName;

        Reply WithGoods(Dictionary<string, string> p, Func<Goods, Reply> action)
        {
            Goods goods = Settings.Goods.FirstOrDefault(g => g.GoodsNo == p["goods_no"]);
            return goods == null ? new Reply(Codes.NotFound, "unknown goods_no", null) : action(goods);
        }

        Reply CouponOrderPay(Dictionary<string, string> p, Goods goods)
        {
            string userOrderNo = p["user_order_no"];
            int count = int.Parse(p["count"], CultureInfo.InvariantCulture);
            decimal cost = goods.Price * count;
            if (goods.SellStatus != 1)
                return new Reply(Codes.NotOnSale, "goods is not on sale", null);
            if (count > goods.Stock)
                return new Reply(Codes.StockTooLow, "not enough stock", null);
            if (cost > balance)
                return new Reply(Codes.BalanceTooLow, "balance too low", null);
            if (couponOrders.ContainsKey(userOrderNo))
                return new Reply(Codes.OrderNoUsed, "user_order_no used before", null);
            string orderNo = "C" + (++orderSequence).ToString("D8"), now = Now();
            List<object> cards = Enumerable.Range(0, count).Select(_ =>
            {
                string number = RandomNumberGenerator.GetString("0123456789", 16);
                return (object)new
                {
                    OrderNo = orderNo, UserOrderNo = userOrderNo, State = "1", Price = goods.Price.ToString(CultureInfo.InvariantCulture),
                    goods.GoodsNo, GoodsName = goods.Name, GoodsType = TypeName(goods), GoodsNumber = number,
                    GoodsPassword = Encrypt(RandomNumberGenerator.GetString("ABCDEFGHJKLMNPQRSTUVWXYZ23456789", 12)),
                    GoodsLink = goods.Link == null ? null : Encrypt(goods.Link + "?code=" + number),
                    CreateTime = now, CompleteTime = now, EffectiveTime = now,
                };
            }).ToList();
            goods.Stock -= count;
            balance -= cost;
            couponOrders[userOrderNo] = cards;
            return Ok(cards);
        }

        Reply Recharge(Dictionary<string, string> p, decimal cost)
        {
            string orderNo = p["order_no"];
            if (rechargeOrders.ContainsKey(orderNo))
                return new Reply(Codes.OrderNoUsed, "order_no used before", null);
            if (cost > balance)
                return new Reply(Codes.BalanceTooLow, "balance too low", null);
            balance -= cost;
            string now = Now();
            object order = new { Settings.AppId, OrderNo = orderNo, RechargeNumber = p["recharge_number"], ConsumeAmount = cost, StartTime = now, EndTime = now, State = "1" };
            rechargeOrders[orderNo] = order;
            return Ok(order);
        }

        /// <summary>
        /// AES-128-CBC, PKCS7, the key's UTF-8 bytes in a 16-byte key, the IV's UTF-8 bytes, Base64.
        /// </summary>
        string Encrypt(string text)
        {
            byte[] key = new byte[16];
            byte[] keyBytes = Encoding.UTF8.GetBytes(Settings.AesKey);
            Array.Copy(keyBytes, key, Math.Min(key.Length, keyBytes.Length));
            using Aes aes = Aes.Create();
            aes.Key = key;
            return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), Encoding.UTF8.GetBytes(Settings.AesIv)));
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            new UpStreamServer().Start(url);
            Console.WriteLine("Stand-in provider server on " + url + " (Ctrl+C stops it)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
