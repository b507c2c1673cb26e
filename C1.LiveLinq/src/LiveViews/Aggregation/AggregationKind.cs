namespace C1.LiveLinq.LiveViews.Aggregation
{
    /// <summary>
    /// Enumerates the kinds of aggregation supported by the <see cref="AggregationView{TElement,TResult} Aggregation View"/>s.
    /// </summary>
    /// <value>
    /// The aggregation functions are represented by names describing:
    /// <list type="bullet">
    /// <item><description>whether the function takes <b>s</b>eed value or not (<strong>Seed</strong> or <strong>NoSeed</strong>),</description></item>
    /// <item><description>whether the source sequence's <b>T</b>ype (<c>TSource</c> in the function signature in code), or the <b>Result</b> Type (<c>TResult</c>) is used,</description></item>
    /// </list>
    /// </value>
    internal enum AggregationKind
    {
        /// <summary>
        /// <see cref="Functions.Aggregate{TSource,TAccumulate}(Expressions.Function{TSource,TAccumulate},Expressions.Function{TAccumulate,TSource,TAccumulate})"/> -- no seed value, no result selector
        /// </summary>
        AggregateNoSeed,
        /// <summary>
        /// <see cref="Functions.Aggregate{TSource,TAccumulate}(Expressions.Function{TSource,TAccumulate},TAccumulate,Expressions.Function{TAccumulate,TSource,TAccumulate})"/> -- with seed value, no result selector
        /// </summary>
        AggregateSeed,
        /// <summary>
        /// <see cref="Functions.Count{TSource}(Expressions.Function{TSource,System.Int32})"/>
        /// </summary>
        Count,
        /// <summary>
        /// <see cref="Functions.Count{TSource}(Expressions.Function{TSource,System.Boolean})"/>
        /// </summary>
        CountWithPredicate,

        /// <summary><see cref="Functions.Sum(Expressions.Function{int})" /></summary>
        Sum_int,
        /// <summary><see cref="Functions.Sum(Expressions.Function{int?})" /></summary>
        SumNullable_int,
        /// <summary><see cref="Functions.Sum{TSource}(Expressions.Function{TSource, int})" /></summary>
        SumTSource_int,
        /// <summary><see cref="Functions.Sum{TSource}(Expressions.Function{TSource, int?})" /></summary>
        SumTSourceNullable_int,

        /// <summary><see cref="Functions.Sum(Expressions.Function{decimal})" /></summary>
        Sum_decimal,
        /// <summary><see cref="Functions.Sum(Expressions.Function{decimal?})" /></summary>
        SumNullable_decimal,
        /// <summary><see cref="Functions.Sum{TSource}(Expressions.Function{TSource, decimal})" /></summary>
        SumTSource_decimal,
        /// <summary><see cref="Functions.Sum{TSource}(Expressions.Function{TSource, decimal?})" /></summary>
        SumTSourceNullable_decimal,

        /// <summary><see cref="Functions.Sum(Expressions.Function{long})" /></summary>
        Sum_long,
        /// <summary><see cref="Functions.Sum(Expressions.Function{long?})" /></summary>
        SumNullable_long,
        /// <summary><see cref="Functions.Sum{TSource}(Expressions.Function{TSource, long})" /></summary>
        SumTSource_long,
        /// <summary><see cref="Functions.Sum{TSource}(Expressions.Function{TSource, long?})" /></summary>
        SumTSourceNullable_long,

        /// <summary><see cref="Functions.Sum(Expressions.Function{double})" /></summary>
        Sum_double,
        /// <summary><see cref="Functions.Sum(Expressions.Function{double?})" /></summary>
        SumNullable_double,
        /// <summary><see cref="Functions.Sum{TSource}(Expressions.Function{TSource, double})" /></summary>
        SumTSource_double,
        /// <summary><see cref="Functions.Sum{TSource}(Expressions.Function{TSource, double?})" /></summary>
        SumTSourceNullable_double,

        /// <summary><see cref="Functions.Sum(Expressions.Function{float})" /></summary>
        Sum_float,
        /// <summary><see cref="Functions.Sum(Expressions.Function{float?})" /></summary>
        SumNullable_float,
        /// <summary><see cref="Functions.Sum{TSource}(Expressions.Function{TSource, float})" /></summary>
        SumTSource_float,
        /// <summary><see cref="Functions.Sum{TSource}(Expressions.Function{TSource, float?})" /></summary>
        SumTSourceNullable_float,

        /// <summary><see cref="Functions.Min(Expressions.Function{int})" /></summary>
        Min_int,
        /// <summary><see cref="Functions.Min{TSource}(Expressions.Function{TSource, int})" /></summary>
        MinTSource_int,
        /// <summary><see cref="Functions.Min(Expressions.Function{int?})" /></summary>
        MinNullable_int,
        /// <summary><see cref="Functions.Min{TSource}(Expressions.Function{TSource, int?})" /></summary>
        MinTSourceNullable_int,

        /// <summary><see cref="Functions.Max(Expressions.Function{int})" /></summary>
        Max_int,
        /// <summary><see cref="Functions.Max{TSource}(Expressions.Function{TSource, int})" /></summary>
        MaxTSource_int,
        /// <summary><see cref="Functions.Max(Expressions.Function{int?})" /></summary>
        MaxNullable_int,
        /// <summary><see cref="Functions.Max{TSource}(Expressions.Function{TSource, int?})" /></summary>
        MaxTSourceNullable_int,

        /// <summary><see cref="Functions.Min(Expressions.Function{decimal})" /></summary>
        Min_decimal,
        /// <summary><see cref="Functions.Min{TSource}(Expressions.Function{TSource, decimal})" /></summary>
        MinTSource_decimal,
        /// <summary><see cref="Functions.Min(Expressions.Function{decimal?})" /></summary>
        MinNullable_decimal,
        /// <summary><see cref="Functions.Min{TSource}(Expressions.Function{TSource, decimal?})" /></summary>
        MinTSourceNullable_decimal,

        /// <summary><see cref="Functions.Max(Expressions.Function{decimal})" /></summary>
        Max_decimal,
        /// <summary><see cref="Functions.Max{TSource}(Expressions.Function{TSource, decimal})" /></summary>
        MaxTSource_decimal,
        /// <summary><see cref="Functions.Max(Expressions.Function{decimal?})" /></summary>
        MaxNullable_decimal,
        /// <summary><see cref="Functions.Max{TSource}(Expressions.Function{TSource, decimal?})" /></summary>
        MaxTSourceNullable_decimal,

        /// <summary><see cref="Functions.Min(Expressions.Function{long})" /></summary>
        Min_long,
        /// <summary><see cref="Functions.Min{TSource}(Expressions.Function{TSource, long})" /></summary>
        MinTSource_long,
        /// <summary><see cref="Functions.Min(Expressions.Function{long?})" /></summary>
        MinNullable_long,
        /// <summary><see cref="Functions.Min{TSource}(Expressions.Function{TSource, long?})" /></summary>
        MinTSourceNullable_long,

        /// <summary><see cref="Functions.Max(Expressions.Function{long})" /></summary>
        Max_long,
        /// <summary><see cref="Functions.Max{TSource}(Expressions.Function{TSource, long})" /></summary>
        MaxTSource_long,
        /// <summary><see cref="Functions.Max(Expressions.Function{long?})" /></summary>
        MaxNullable_long,
        /// <summary><see cref="Functions.Max{TSource}(Expressions.Function{TSource, long?})" /></summary>
        MaxTSourceNullable_long,

        /// <summary><see cref="Functions.Min(Expressions.Function{double})" /></summary>
        Min_double,
        /// <summary><see cref="Functions.Min{TSource}(Expressions.Function{TSource, double})" /></summary>
        MinTSource_double,
        /// <summary><see cref="Functions.Min(Expressions.Function{double?})" /></summary>
        MinNullable_double,
        /// <summary><see cref="Functions.Min{TSource}(Expressions.Function{TSource, double?})" /></summary>
        MinTSourceNullable_double,

        /// <summary><see cref="Functions.Max(Expressions.Function{double})" /></summary>
        Max_double,
        /// <summary><see cref="Functions.Max{TSource}(Expressions.Function{TSource, double})" /></summary>
        MaxTSource_double,
        /// <summary><see cref="Functions.Max(Expressions.Function{double?})" /></summary>
        MaxNullable_double,
        /// <summary><see cref="Functions.Max{TSource}(Expressions.Function{TSource, double?})" /></summary>
        MaxTSourceNullable_double,

        /// <summary><see cref="Functions.Min(Expressions.Function{float})" /></summary>
        Min_float,
        /// <summary><see cref="Functions.Min{TSource}(Expressions.Function{TSource, float})" /></summary>
        MinTSource_float,
        /// <summary><see cref="Functions.Min(Expressions.Function{float?})" /></summary>
        MinNullable_float,
        /// <summary><see cref="Functions.Min{TSource}(Expressions.Function{TSource, float?})" /></summary>
        MinTSourceNullable_float,

        /// <summary><see cref="Functions.Max(Expressions.Function{float})" /></summary>
        Max_float,
        /// <summary><see cref="Functions.Max{TSource}(Expressions.Function{TSource, float})" /></summary>
        MaxTSource_float,
        /// <summary><see cref="Functions.Max(Expressions.Function{float?})" /></summary>
        MaxNullable_float,
        /// <summary><see cref="Functions.Max{TSource}(Expressions.Function{TSource, float?})" /></summary>
        MaxTSourceNullable_float,

        /// <summary><see cref="Functions.Min{TSource}(Expressions.Function{TSource, int})" /></summary>
        MinTSourceComparable,
        /// <summary><see cref="Functions.Min{TSource,TResult}(Expressions.Function{TSource, TResult})" /></summary>
        MinTSourceTResultComparable,

        /// <summary><see cref="Functions.Max{TSource}(Expressions.Function{TSource, int})" /></summary>
        MaxTSourceComparable,
        /// <summary><see cref="Functions.Max{TSource,TResult}(Expressions.Function{TSource, TResult})" /></summary>
        MaxTSourceTResultComparable,

        /// <summary><see cref="Functions.Average(Expressions.Function{int})" /></summary>
        Avg_int,
        /// <summary><see cref="Functions.Average(Expressions.Function{int?})" /></summary>
        AvgNullable_int,
        /// <summary><see cref="Functions.Average{TSource}(Expressions.Function{TSource, int})" /></summary>
        AvgTSource_int,
        /// <summary><see cref="Functions.Average{TSource}(Expressions.Function{TSource, int?})" /></summary>
        AvgTSourceNullable_int,

        /// <summary><see cref="Functions.Average(Expressions.Function{decimal})" /></summary>
        Avg_decimal,
        /// <summary><see cref="Functions.Average(Expressions.Function{decimal?})" /></summary>
        AvgNullable_decimal,
        /// <summary><see cref="Functions.Average{TSource}(Expressions.Function{TSource, decimal})" /></summary>
        AvgTSource_decimal,
        /// <summary><see cref="Functions.Average{TSource}(Expressions.Function{TSource, decimal?})" /></summary>
        AvgTSourceNullable_decimal,

        /// <summary><see cref="Functions.Average(Expressions.Function{long})" /></summary>
        Avg_long,
        /// <summary><see cref="Functions.Average(Expressions.Function{long?})" /></summary>
        AvgNullable_long,
        /// <summary><see cref="Functions.Average{TSource}(Expressions.Function{TSource, long})" /></summary>
        AvgTSource_long,
        /// <summary><see cref="Functions.Average{TSource}(Expressions.Function{TSource, long?})" /></summary>
        AvgTSourceNullable_long,

        /// <summary><see cref="Functions.Average(Expressions.Function{double})" /></summary>
        Avg_double,
        /// <summary><see cref="Functions.Average(Expressions.Function{double?})" /></summary>
        AvgNullable_double,
        /// <summary><see cref="Functions.Average{TSource}(Expressions.Function{TSource, double})" /></summary>
        AvgTSource_double,
        /// <summary><see cref="Functions.Average{TSource}(Expressions.Function{TSource, double?})" /></summary>
        AvgTSourceNullable_double,

        /// <summary><see cref="Functions.Average(Expressions.Function{float})" /></summary>
        Avg_float,
        /// <summary><see cref="Functions.Average(Expressions.Function{float?})" /></summary>
        AvgNullable_float,
        /// <summary><see cref="Functions.Average{TSource}(Expressions.Function{TSource, float})" /></summary>
        AvgTSource_float,
        /// <summary><see cref="Functions.Average{TSource}(Expressions.Function{TSource, float?})" /></summary>
        AvgTSourceNullable_float,
    }
}
