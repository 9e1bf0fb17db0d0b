/*
 * Finds or creates custom families marked FromIFC that hold a single property, each standing for
 * one IFC property of a given value type. The constructor scans the repository once to fill a
 * cache keyed by family name and type definition. GetOrCreatePropertyDescription reads that cache
 * and, if it finds nothing usable, creates a family through the write access. It then records the
 * new family so later calls with the same key reuse it.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.Mapping;

internal sealed class IfcPropertyDescriptionResolver : IIfcPropertyDescriptionResolver
{
    public IfcPropertyDescriptionResolver(IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        InitFamilyDescriptionsMap(readAccess);
    }

    [Localizable(false)]
    public FromIfcFamilyProperty GetOrCreatePropertyDescription(RepositoryWriteAccess access, TypedIfcPropertyInfo typedIfcPropertyInfo)
    {
        Guard.ThrowIf.Argument.IsNull(typedIfcPropertyInfo);
        var propertyName           = typedIfcPropertyInfo.PropertyInfo.Property;
        var propertySet            = typedIfcPropertyInfo.PropertyInfo.PropertySet;
        // The name joins the set and the property with a spaced dash, so set "Dims" and property
        // "Width" give "Dims - Width"; the same name with another value type gets its own cache
        // entry.
        var familyDescriptionName  = CreateCustomFamilyDescriptionName(propertySet, propertyName);
        var propertyTypeDefinitionId = typedIfcPropertyInfo.ValueTypeDefinitionId;
        // A cache hit is used only if the cached family can still be read through this write
        // access and still has a property with the same name and type. Otherwise a new family is
        // created and replaces the cache entry.
        if (_familyDescriptions.TryGetValue((familyDescriptionName, propertyTypeDefinitionId), out var familyId))
        {
            if (access.ReadAccess.TryGetCustomFamilyDescription(familyId.DataObjectId.ModelId, out var familyDescription))
            {
                var familyPropertyDescription = familyDescription.Properties.
                                                                  FirstOrDefault(p => SameNameAndTypeDefinitionId(p, propertyName, propertyTypeDefinitionId));

                if (familyPropertyDescription is not null)
                {
                    return new FromIfcFamilyProperty(familyDescription, familyPropertyDescription);
                }
            }
        }

        var newFamilyDescription = access.NewCustomFamilyDescription(familyDescriptionName, CustomOptionType.FromIFC);
        // Each new property gets a freshly generated GUID string as its field id.
        var familyPropertyId = new DataValueFieldId(Guid.NewGuid().ToString());
        var newFamilyPropertyDescription = newFamilyDescription.AddPropertyDescription(familyPropertyId, propertyTypeDefinitionId, propertyName, propertySet);
        // Recording the id sends the next call with the same name and value type down the cache
        // path, instead of creating a second family.
        _familyDescriptions[(familyDescriptionName, propertyTypeDefinitionId)] = newFamilyDescription.Id;

        return new FromIfcFamilyProperty(newFamilyDescription.AsReadOnly(),
                                         newFamilyPropertyDescription.AsReadOnly());
    }

    private static bool SameNameAndTypeDefinitionId(IPropertyDescription propertyDescription, string propertyName, TypeDefinitionId typeDefinitionId)
    {
        // The name comparison is ordinal, so names that differ only in case do not match.
        var sameName       = propertyDescription.Name.Equals(propertyName, StringComparison.Ordinal);
        var sameDefinition = propertyDescription.ValueTypeDefinitionId.Equals(typeDefinitionId);
        return sameName && sameDefinition;
    }

    private void InitFamilyDescriptionsMap(IRepositoryReadAccess readAccess)
    {
        // Only families made from IFC with exactly one property qualify, which matches the shape
        // that GetOrCreatePropertyDescription creates. With duplicate name and type, the last one
        // enumerated is kept.
        foreach (var familyDescription in readAccess.CustomFamilyDescriptions
                                                    .OfType<IReadOnlyCustomFamilyDescription>()
                                                    .Where(description => description.OptionType == CustomOptionType.FromIFC &&
                                                                          description.Properties.Count() == 1))
        {
            var propertyDescription = familyDescription.Properties.First();
            _familyDescriptions[(familyDescription.Name, propertyDescription.ValueTypeDefinitionId)] =
                    familyDescription.Id;
        }
    }

    private static string CreateCustomFamilyDescriptionName(string propertySet, string propertyName)
    {
        return propertySet + " - " + propertyName;
    }

    /// <summary>
    /// Shared across calls on this instance and changed by both the constructor and
    /// GetOrCreatePropertyDescription; the key is the family name plus the value type definition.
    /// </summary>
    private readonly Dictionary<(string, TypeDefinitionId), InstanceId> _familyDescriptions = new();
}
