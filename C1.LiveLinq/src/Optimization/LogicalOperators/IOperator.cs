/*
 * Base logical operator: its operator type, its item type, and flags for optimization and for
 * removed ordering. It can also create further operators.
 */
using System;
using C1.LiveLinq.LiveViews.Transformation;

namespace C1.LiveLinq.Optimization.LogicalOperators
{
    #region Operator Interfaces

    internal interface IOperator : IOperatorFactory
    {
        OperatorType OpType { get; }

        bool IsOptimized { get; set; }

        bool OrderIsRemoved { get; set; }
        Type ItemType { get; }
    }

    #endregion
}
