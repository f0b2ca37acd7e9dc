/*
 * Declares an empty tutorial class that has no members.
 */
namespace Tutorial
{
    public class NtTutorialConstant
    {
    }
}
