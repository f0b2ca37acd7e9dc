// Stand-in for the platform SDK's C# side (not the real SDK): the states of an order.
namespace NtUniSdk.Unity3d
{
    public static class OrderStatus
    {
        public const int OS_NONE = 0;
        public const int OS_SDK_CHECKING = 1;
        public const int OS_SDK_CHECK_OK = 2;
        public const int OS_GS_CHECKING = 3;
        public const int OS_GS_CHECK_OK = 4;
        public const int OS_SDK_CHECK_ERROR = 5;
    }
}
