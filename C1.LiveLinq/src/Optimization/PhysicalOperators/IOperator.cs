/*
 * Declares a scan-direction flag and the Union and Intersection merge types.
 */
namespace C1.LiveLinq.Optimization.PhysicalOperators
{
    internal interface IRayIndexScan
    {
        bool Direction { get; }
    }

    internal enum MergeType
    {
        Union,
        Intersection
    }
}
