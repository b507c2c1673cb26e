/*
 * Implementers expose one parameterless Validate call that returns nothing.
 */
namespace C1.LiveLinq
{
    internal interface IValidatable
    {
        void Validate();
    }
}
