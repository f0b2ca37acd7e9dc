// Stand-in for the platform SDK's C# side (not the real SDK): an order, its JSON form, and the
// registry of products the game has registered.
using System.Collections.Generic;
using LitJson;

namespace NtUniSdk.Unity3d
{
    public class NtOrderInfo
    {
        private static readonly Dictionary<string, NtProduct> s_Products = new Dictionary<string, NtProduct>();
        private static readonly List<NtProduct> s_ProductList = new List<NtProduct>();

        public string productId = "";
        public int productCount;
        public string orderDesc = "";
        public string orderId = "";
        public string sdkOrderId = "";
        public int orderStatus;
        public string serverID = "";
        public string aID = "";

        /// <summary>Registers a product, which joins the product list in place of one of its id.</summary>
        public static void regProduct(string productId, string name, float price, int num)
        {
            s_ProductList.RemoveAll(p => p.id == productId);
            s_Products[productId] = new NtProduct { id = productId, name = name, price = price, displayPrice = price, num = num };
            s_ProductList.Add(s_Products[productId]);
        }

        public static NtProduct getProduct(string productId)
        {
            NtProduct product;
            s_Products.TryGetValue(productId, out product);
            return product;
        }

        /// <summary>The shared list of the registered products (the store's price query empties it and adds back those it prices).</summary>
        public static List<NtProduct> GetAllProduct()
        {
            return s_ProductList;
        }

        public static void AddProductToList(NtProduct product)
        {
            if (!s_ProductList.Contains(product)) s_ProductList.Add(product);
        }

        public JsonData ToJsonData()
        {
            var json = new JsonData();
            json["productId"] = productId;
            json["productCount"] = productCount;
            json["orderDesc"] = orderDesc;
            json["orderId"] = orderId;
            json["sdkOrderId"] = sdkOrderId;
            json["orderStatus"] = orderStatus;
            json["serverID"] = serverID;
            json["aID"] = aID;
            return json;
        }

        public static NtOrderInfo FromJsonData(JsonData json)
        {
            var order = new NtOrderInfo();
            var keys = json.Keys;
            if (keys.Contains("productId")) order.productId = json["productId"].ToString();
            if (keys.Contains("productCount")) order.productCount = (int)json["productCount"];
            if (keys.Contains("orderDesc")) order.orderDesc = json["orderDesc"].ToString();
            if (keys.Contains("orderId")) order.orderId = json["orderId"].ToString();
            if (keys.Contains("sdkOrderId")) order.sdkOrderId = json["sdkOrderId"].ToString();
            if (keys.Contains("orderStatus")) order.orderStatus = (int)json["orderStatus"];
            if (keys.Contains("serverID")) order.serverID = json["serverID"].ToString();
            if (keys.Contains("aID")) order.aID = json["aID"].ToString();
            return order;
        }
    }
}
