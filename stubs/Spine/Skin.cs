// Stand-in for the Spine runtime plug-in (not the real plug-in): a named skin.
namespace Spine
{
    public class Skin
    {
        public string Name { get; private set; }

        public Skin(string name)
        {
            Name = name;
        }
    }
}
