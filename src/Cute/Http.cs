// The framework's HTTP namespace: the screens that name it use none of its members.
namespace Cute.Http
{
}
