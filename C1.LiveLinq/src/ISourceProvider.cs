/*
 * Lets an object report whether another object, of any type, shares its source.
 */
namespace C1.LiveLinq
{
    internal interface ISourceProvider
    {
        bool HasSameSourceAs(object other);
    }
}
