// Stand-in for the MiniJSON library (not the real library): its namespace, imported by debug dialogs; no member is called yet.
namespace MiniJSON
{
    public static class Json
    {
    }
}
