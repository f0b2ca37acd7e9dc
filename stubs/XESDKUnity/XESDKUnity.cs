// Stand-in for the platform SDK's Unity plug-in (XESDKUnity): the screens that name it use none of
// its members, so the namespace is all there is.
namespace XESDKUnity
{
}
