/*
 * Collects the properties of one named property set and converts them into a
 * PropertySetDataTransferObject. TrySet keeps the first property stored under a name and calls the
 * factory only for names not yet present.
 */
using Eldeza.IfcImport.Primitives;

namespace Eldeza.Import.CommandHandlers;

internal sealed class PropertySetDataTransferObjectBuilder
{
    private readonly Dictionary<string, PropertyDataTransferObject> _properties = new ();

    public PropertySetDataTransferObjectBuilder(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Name = name;
    }

    public string Name { get; }

    public bool TrySet(string propertyName, Func<PropertyDataTransferObject> propertyFactory)
    {
        Guard.ThrowIf.Argument.IsNull(propertyName);
        Guard.ThrowIf.Argument.IsNull(propertyFactory);

        // A known name returns false without running the factory, so the first value is never
        // replaced; keys compare ordinally.
        if (_properties.ContainsKey(propertyName))
            return false;

        var property = propertyFactory();
        Guard.ThrowIf.Variable.IsNull(property);
        Guard.ThrowIf
            .Invariant
            .Failed(
                string.Equals(property.Name, propertyName, StringComparison.Ordinal),
                "Property name must match the reserved property set key.");

        _properties.Add(propertyName, property);
        return true;
    }

    public PropertySetDataTransferObject ToTransferObject()
        => new (_properties.Values.ToArray(), Name);
}
