/*
 * Exposes a settable flag for whether events are raised by default.
 */
namespace C1.LiveLinq.DataStructures
{
    internal interface IWithEvents
    {
        bool DefaultRaiseEvents { get; set; }
    }
}
