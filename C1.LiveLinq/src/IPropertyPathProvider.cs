/*
 * Implementers supply a PropertyPath on demand through GetPath.
 */
namespace C1.LiveLinq
{
    internal interface IPropertyPathProvider
    {
        PropertyPath GetPath();
    }
}
