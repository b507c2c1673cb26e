// Stand-in for the vendor's C1.Win.C1Input.NumericInputKeyFlags: the keys a numeric input accepts.
using System;

namespace C1.Win.C1Input
{
    [Flags]
    public enum NumericInputKeyFlags
    {
        None = 0, F9 = 1, Minus = 2, Plus = 4, Decimal = 8, X = 16, Up = 32, Down = 64, Default = F9 | Minus | Plus | Decimal | X
    }
}
