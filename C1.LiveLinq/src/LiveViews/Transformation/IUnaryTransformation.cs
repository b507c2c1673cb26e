/*
 * Maps updater properties on the target side to those on the source side, and reports the result
 * type.
 */
using System;
using System.Linq.Expressions;
using C1.LiveLinq.LiveViews.Linq;
using C1.LiveLinq.Metadata;
using C1.LiveLinq.Helpers;
using C1.LiveLinq.Indexing;

namespace C1.LiveLinq.LiveViews.Transformation
{
    internal interface IUnaryTransformation
    {
        UpdaterProperty[] CreateSourceProperties(UpdaterProperty[] targetProperties);
        Type ResultType { get; }
    }
}
