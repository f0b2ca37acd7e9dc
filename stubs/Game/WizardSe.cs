// Stand-in for the game's sound system (not the real one): the sound effect kinds as Wizard.Se.
namespace Wizard
{
    public class Se : global::Se
    {
    }
}
