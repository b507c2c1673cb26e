/*
 * Three choices: no side, the outer side or the inner side; None is value 0.
 */
namespace C1.LiveLinq.LiveViews
{
    internal enum UpdateSide
    {
        None,
        Outer,
        Inner
    }
}
