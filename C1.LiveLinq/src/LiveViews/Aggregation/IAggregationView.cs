/*
 * Offers an untyped aggregate Value. A typed variant hides it with a TResult Value and adds an
 * expected-value factory and GetValue with an allowExceptions flag.
 */
using System;

namespace C1.LiveLinq.LiveViews.Aggregation
{
    internal interface IAggregationView
    {
        object Value { get; }
    }

    internal interface IAggregationView<TResult> : IAggregationView
    {
        Func<object, TResult> ExpectedValueFactory { get; set; }
        object ExpectedValueFactorySource { get; set; }
        new TResult Value { get; }
        TResult GetValue(bool allowExceptions);
    }
}
