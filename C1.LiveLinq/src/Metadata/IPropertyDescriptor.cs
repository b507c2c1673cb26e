/*
 * Adds to property descriptors a public flag and a factory for a change listener over object
 * components.
 */
using System.Diagnostics.CodeAnalysis;
using C1.LiveLinq.Collections;
using RecursiveEventHandlerAttribute = C1.LiveLinq.Listeners.RecursionSensitiveEventHandlerAttribute;
using C1.LiveLinq.Listeners;

namespace C1.LiveLinq.Metadata
{
    internal interface IPropertyDescriptor
    {
        bool IsPublic { get; }
        PropertyChangeListener<object> CreateListener();
    }
}
