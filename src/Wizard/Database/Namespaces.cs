// The database namespaces the tournament lobby imports; none of their types is used by the files in the build.
namespace Wizard.Database
{
}

namespace Wizard.Scripts.Database
{
}
