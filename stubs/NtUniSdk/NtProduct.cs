// Stand-in for the platform SDK's C# side (not the real SDK): a product that can be bought.
namespace NtUniSdk.Unity3d
{
    public class NtProduct
    {
        public string id;
        public string name;
        public float price;
        public float displayPrice;
        public int num;
    }
}
