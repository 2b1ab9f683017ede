/*
 * Declares RegistryHelper, an internal class with no members in it.
 */
namespace ValnoNo.Helper
{
    internal class RegistryHelper
    {
    }
}
