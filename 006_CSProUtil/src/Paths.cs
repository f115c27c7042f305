/*
 * Declares an empty Paths class in the CSPro.Util namespace, with no members.
 */
namespace CSPro.Util
{
    public class Paths
    {
    }
}
