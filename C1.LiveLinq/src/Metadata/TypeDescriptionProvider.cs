/*
 * Declares a delegate that yields a PropertyDescriptorCollection and an interface for objects that
 * yield a lambda.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace C1.LiveLinq.Metadata
{
    internal delegate PropertyDescriptorCollection
        CustomPropertyCollectionSource();

    internal interface IExpressionProvider
    {
        System.Linq.Expressions.LambdaExpression AsExpression();
    }
}
