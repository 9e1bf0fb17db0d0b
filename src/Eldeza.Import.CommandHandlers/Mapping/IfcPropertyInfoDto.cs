/*
 * Settable pair of property set and property names that converts to IfcPropertyInfo. Both start
 * empty and their setters reject null, so the conversion never receives null.
 */
using Eldeza.ModelsRepository.IfcMapping;

namespace Eldeza.Import.CommandHandlers.Mapping;

public sealed class IfcPropertyInfoDto
{
    public IfcPropertyInfo ToIfcPropertyInfo() => new(PropertySet, Property);

    public string PropertySet
    {
        get => _propertySet;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _propertySet = value;
        }
    }

    public string Property
    {
        get => _property;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _property = value;
        }
    }

    private string _propertySet = string.Empty;
    private string _property = string.Empty;
}
