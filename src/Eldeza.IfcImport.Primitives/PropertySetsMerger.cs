using JetBrains.Annotations;

using Prisarix.Common.Guard;

using System.Collections.Generic;
using Prisarix.Extensions;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Merges type property sets with instance property.
/// </summary>
[PublicAPI]
public static class PropertySetsMerger
{
    /// <summary>
    /// Merges property sets.
    /// </summary>
    /// <param name="typePropertySets"> Property sets of related type. </param>
    /// <param name="instancePropertySets"> Property sets of related instance. </param>
    /// <returns> Instance's <see cref="PropertySetDataTransferObject" /> override type <see cref="PropertySetDataTransferObject" />. </returns>
    /// <remarks>
    /// First - flatten type properties.
    /// Second - rewrites setting from the instance properties
    /// Benefits of the flatten and rewrite approach mean that if the property isn't changed, all memory allocated
    /// from the type props for both objects are shared - not allocated to the instance object.
    /// </remarks>
    public static IReadOnlyList<PropertySetDataTransferObject> Merge(
        IReadOnlyList<PropertySetDataTransferObject> typePropertySets,
        IReadOnlyList<PropertySetDataTransferObject> instancePropertySets)
    {
        ThrowIf.Argument.IsNull(typePropertySets);
        ThrowIf.Argument.IsNull(instancePropertySets);

        var propertySetsDictionary = CreateFromTypeProperties(typePropertySets);
        ApplyInstanceOverrides(propertySetsDictionary, instancePropertySets);

        return propertySetsDictionary
            .Select(static set => new PropertySetDataTransferObject(set.Value.Values.ToArray(), set.Key))
            .ToArray();
    }

    private static Dictionary<string, Dictionary<string, PropertyDataTransferObject>> CreateFromTypeProperties(
        IReadOnlyList<PropertySetDataTransferObject> typePropertySets)
    {
        var propertySetsDictionary = new Dictionary<string, Dictionary<string, PropertyDataTransferObject>>();

        foreach (var typePropertySet in typePropertySets)
        {
            var typeDictionary = propertySetsDictionary.GetOrAdd(typePropertySet.Name,
                static () => new Dictionary<string, PropertyDataTransferObject>());
            foreach (var typeProperty in typePropertySet.Properties)
            {
                typeDictionary[typeProperty.Name] = typeProperty;
            }
        }

        return propertySetsDictionary;
    }

    private static void ApplyInstanceOverrides(Dictionary<string, Dictionary<string, PropertyDataTransferObject>> sets,
        IReadOnlyList<PropertySetDataTransferObject> instancePropertySets)
    {
        foreach (var instancePropertySet in instancePropertySets)
        {
            var existingTypeDictionary =
                sets.GetOrAdd(instancePropertySet.Name, static () => new Dictionary<string, PropertyDataTransferObject>());

            foreach (var instanceProperty in instancePropertySet.Properties)
            {
                // new or overridden
                existingTypeDictionary[instanceProperty.Name] = instanceProperty;
            }
        }
    }
}
