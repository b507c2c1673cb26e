/*
 * Yields the property descriptors that belong to a given member binding.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using C1.LiveLinq.Metadata;

namespace C1.LiveLinq.LiveViews.Transformation
{
    internal interface IPropertyProvider
    {
        PropertyDescriptorCollection GetPropertiesOf(MemberBinding binding);
    }
}
