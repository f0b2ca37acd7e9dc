// Stand-in for the log protocol library (FIL.Foundation.LogProto): none of its types are called yet.
namespace FIL.Foundation.LogProto
{
}
