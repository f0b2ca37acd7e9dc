// The game's extension methods (Common.Extensions): none are called by the files in the build yet.
namespace Common.Extensions
{
}
