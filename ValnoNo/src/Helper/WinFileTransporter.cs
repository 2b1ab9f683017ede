/*
 * Declares WinFileTransporter, a public class with no members in it.
 */
namespace ValnoNo.Helper
{
    public class WinFileTransporter
    {
    }
}
