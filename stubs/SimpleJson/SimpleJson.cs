// Stand-in for the SimpleJson library (not the real library): the deck panels only name its
// namespace and call none of it.
namespace SimpleJson
{
	public static class SimpleJson
	{
	}
}
