/*
 * Holds one family's mapping between IFC properties and family property descriptions in both
 * directions, plus the values fixed for that family. The constructor stores the forward dictionary
 * as given and builds the reverse one once, reporting clashes to the error collector. The two
 * TryGet methods then only read these dictionaries.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.Mapping;

public sealed class IfcPropertiesToFamilyPropertiesMap
{
    public IfcPropertiesToFamilyPropertiesMap(
            IFamilyDescription                                        familyDescription,
            IReadOnlyDictionary<IfcPropertyInfo, IPropertyDescription> familyProperties,
            ConstantList<SpecifiedPropertyValue>                        specifiedPropertyValues,
            IErrorsCollector                                          ifcErrorsCollector)
    {
        // A struct cannot be null, so a default, uninitialised ConstantList is rejected by
        // checking IsValid instead.
        Guard.ThrowIf.Argument.IsStructNotInitialized(specifiedPropertyValues.IsValid, nameof(specifiedPropertyValues));
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        Guard.ThrowIf.Argument.IsNull(familyProperties);
        Guard.ThrowIf.Argument.IsNull(ifcErrorsCollector);
        FamilyDescription        = familyDescription;
        _familyProperties        = familyProperties;
        SpecifiedPropertyValues  = specifiedPropertyValues;
        // The reverse map is a new dictionary built once here, so later changes to the caller's
        // dictionary do not reach it, while _familyProperties keeps the caller's reference.
        _ifcProperties        = RevertMapping(familyProperties, ifcErrorsCollector);
    }

    internal ConstantList<SpecifiedPropertyValue> SpecifiedPropertyValues { get; }

    public IFamilyDescription FamilyDescription { get; }

    public bool TryGetIfcProperty(IPropertyDescription familyProperty, [MaybeNullWhen(false)] out IfcPropertyInfo ifcProperty)
    {
        Guard.ThrowIf.Argument.IsNull(familyProperty);

        // The lookup goes through the reverse map, so if several IFC properties mapped to this
        // family property, only the one enumerated last is returned.
        if (_ifcProperties.TryGetValue(familyProperty, out var ifcPropertyDescription))
        {
            ifcProperty = ifcPropertyDescription;
            return true;
        }
        ifcProperty = null;
        return false;
    }

    public bool TryGetFamilyProperty(TypedIfcPropertyInfo typedIfcPropertyInfo, [MaybeNullWhen(false)] out IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(typedIfcPropertyInfo);

        // Only PropertyInfo is used as the key; the value type carried by TypedIfcPropertyInfo
        // plays no part in the match.
        if (_familyProperties.TryGetValue(typedIfcPropertyInfo.PropertyInfo, out var familyProperty))
        {
            propertyDescription = familyProperty;
            return true;
        }
        propertyDescription = null;
        return false;
    }

    private IReadOnlyDictionary<IPropertyDescription, IfcPropertyInfo> RevertMapping(IReadOnlyDictionary<IfcPropertyInfo, IPropertyDescription> familyProperties, IErrorsCollector ifcErrorsCollector)
    {
        var mapping = new Dictionary<IPropertyDescription, IfcPropertyInfo>();

        foreach (var (property, description) in familyProperties)
        {
            AddMappingIfNotContains(property, description);
        }

        return mapping;

        // Each clash adds one error and still overwrites. If IFC properties A, B and C all map to
        // description D, two errors are added and D ends up mapped to whichever of them came last.
        void AddMappingIfNotContains(IfcPropertyInfo propertyInfo, IPropertyDescription description)
        {
            if (mapping.ContainsKey(description))
            {
                ifcErrorsCollector.Add(Resources.Strings.PropertiesOrFamiliesNotImported);
            }

            mapping[description] = propertyInfo;
        }
    }

    private readonly IReadOnlyDictionary<IfcPropertyInfo, IPropertyDescription> _familyProperties;
    private readonly IReadOnlyDictionary<IPropertyDescription, IfcPropertyInfo> _ifcProperties;
}
