using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// The composite property description converters of the application, looked up by the type of a property's value.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CompositePropertyDescriptionMap : ICompositePropertyDescriptionMap
{
    private readonly IReadOnlyDictionary<Type, ICompositePropertyDescriptionConverter> _converters;

    public CompositePropertyDescriptionMap(IReadOnlyList<ICompositePropertyDescriptionConverter> converters)
    {
        Guard.ThrowIf.Argument.IsNull(converters);
        _converters = converters.ToDictionary(converter => converter.ObjectType);
    }

    public IPropertyDescription? TryMap(IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        return _converters.TryGetValue(propertyDescription.GetPropertyType(), out var converter)
            ? converter.Convert(propertyDescription)
            : null;
    }
}
