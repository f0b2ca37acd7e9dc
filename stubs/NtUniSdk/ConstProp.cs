// Stand-in for the platform SDK's C# side (not the real SDK): its property names and settings.
// The order service URLs are settings of this machine (UNISDK_ORDER_URL), never fixed addresses.
using System;

namespace NtUniSdk.Unity3d
{
    public static class ConstProp
    {
        public const int CC_PERFORMANCE_GOOD = 1;
        public const int CC_PERFORMANCE_SOSO = 2;
        public const int WIN_STATE_CLOSE = 0;

        private static readonly string OrderUrl = Environment.GetEnvironmentVariable("UNISDK_ORDER_URL") ?? "http://localhost:8082/";

        public static readonly string UNISDK_CREATEORDER_URL_DATA = OrderUrl + "create_order";
        public static readonly string UNISDK_QUERYORDER_URL_DATA = OrderUrl + "query_order";

        /// <summary>The key of the environment-secret property.</summary>
        public const string EnvSecretKey = "ENV_SECRET";
    }
}
