/*
 * Lets a collection drop an IndexDefinition<T>, returning a bool result.
 */
namespace C1.LiveLinq.Indexing
{
    internal interface IDefinitionCollection<T>
    {
        bool Remove(IndexDefinition<T> definition);
    }
}
