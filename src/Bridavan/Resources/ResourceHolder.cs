/*
 * Declares an empty internal class with no fields, methods or behavior.
 */
namespace Bridavan.Resources
{
    class ResourceHolder
    {
    }
}
