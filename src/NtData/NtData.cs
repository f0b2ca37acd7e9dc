// The NtData namespace of the game's data helpers; the scenario view names it, none of its types are used yet.
namespace NtData
{
}
