using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// The composite property description converters of the application, looked up by the type of a property's value.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CompositePropertyDescriptionMap : ICompositePropertyDescriptionMap
{
    private readonly IReadOnlyList<ICompositePropertyDescriptionConverter> _converters;

    public CompositePropertyDescriptionMap(IReadOnlyList<ICompositePropertyDescriptionConverter> converters)
    {
        Guard.ThrowIf.Argument.IsNull(converters);
        _converters = converters;
    }

    /// <summary>
    /// A nullable value's description is converted as its value type's; a converter of a base type or interface takes
    /// the types that derive from it.
    /// </summary>
    public IPropertyDescription? TryMap(IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        var propertyType = propertyDescription.GetPropertyType();
        var valueType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
        return _converters.FirstOrDefault(converter => converter.ObjectType.IsAssignableFrom(valueType))?.Convert(propertyDescription);
    }
}
