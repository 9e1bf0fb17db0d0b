/*
 * Indexes a type's property sets by set name and property name so that a single property can be
 * looked up directly, while the sets stay available as given.
 */
using Eldeza.IfcImport.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers;

internal sealed class TypePropertiesSnapshot
{
    /// <summary>
    /// Shared instance with no sets, so its dictionary holds no entries and every lookup on it
    /// returns false.
    /// </summary>
    public static readonly TypePropertiesSnapshot Empty
        = new (ConstantList<PropertySetDataTransferObject>.Empty);

    private readonly ConstantDictionary<ExportPropertyKey, PropertyDataTransferObject> _properties;

    public TypePropertiesSnapshot(ConstantList<PropertySetDataTransferObject> propertySets)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertySets.IsValid);
        PropertySets = propertySets;
        var builder = ConstantDictionary.CreateBuilder<ExportPropertyKey, PropertyDataTransferObject>(propertySets.Count);
        // Each property is keyed by its set's name plus its own name, e.g. set Pset_A and property
        // Width give key (Pset_A, Width).
        foreach (var propertySet in propertySets)
        foreach (var property in propertySet.Properties)
            builder.Add(new ExportPropertyKey(propertySet.Name, property.Name), property);
        _properties = builder.MoveToConstant();
    }

    public ConstantList<PropertySetDataTransferObject> PropertySets { get; }

    /// <summary>
    /// The type's property under the set name and property name of the key.
    /// </summary>
    public bool TryGetProperty(ExportPropertyKey key, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out PropertyDataTransferObject property)
        => _properties.TryGetValue(key, out property);
}
