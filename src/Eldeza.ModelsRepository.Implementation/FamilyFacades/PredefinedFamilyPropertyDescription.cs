/*
 * Immutable description of one predefined family property, built from its PropertyInfo, its
 * FamilyPropertyAttribute, the value type definition and a resource manager. Every value is
 * resolved once in the constructor. The name and the category must exist as resources, while the
 * watermark, the clarification and the referenced object type may be absent.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Implementation.DataSchema;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ResourceHelpers;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal sealed class PredefinedFamilyPropertyDescription
    : IPredefinedFamilyPropertyDescription, IFacadePropertyInformationProvider
{
    public PredefinedFamilyPropertyDescription(
        IFamilyDescription familyDescription,
        PropertyInfo property,
        FamilyPropertyAttribute familyPropertyAttribute,
        ITypeDefinition valueTypeDefinition,
        System.Resources.ResourceManager resourceManager)
    {
        ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));
        ThrowIf.Argument.IsNull(property, nameof(property));
        ThrowIf.Argument.IsNull(familyPropertyAttribute, nameof(familyPropertyAttribute));
        ThrowIf.Argument.IsNull(valueTypeDefinition, nameof(valueTypeDefinition));
        ThrowIf.Argument.IsNull(resourceManager, nameof(resourceManager));

        FamilyDescription = familyDescription;
        PropertyInfo = property;
        EditMode = familyPropertyAttribute.EditMode;
        ValueType = valueTypeDefinition.ValueType;
        ValueTypeDefinitionId = valueTypeDefinition.TypeDefinitionId;
        // The attribute's raw id is wrapped as the field id that the family description uses as
        // its lookup key.
        PropertyId = new DataValueFieldId(familyPropertyAttribute.PropertyId);
        var name = resourceManager.GetString(familyPropertyAttribute.PropertyName);
        ThrowIf.Variable.IsNull(name, nameof(name));
        Name = name;
        var categoryName = resourceManager.GetString(familyPropertyAttribute.CategoryName);
        ThrowIf.Variable.IsNull(categoryName, nameof(categoryName));
        CategoryName = categoryName;

        var watermarkName = familyPropertyAttribute.Watermark;
        // A null watermark key gives a null Watermark, and so does a key with no resource, because
        // ResourceManager.GetString returns null for a missing name.
        Watermark = watermarkName != null
            ? resourceManager.GetString(watermarkName)
            : null;
        LockState = familyPropertyAttribute.LockState;

        // Unlike Watermark, Clarification is never null: a null key and a missing resource both
        // end up as an empty string.
        string? clarification = familyPropertyAttribute.Clarification != null
            ? resourceManager.GetString(familyPropertyAttribute.Clarification)
            : string.Empty;

        Clarification = clarification ?? string.Empty;

        // Only properties marked with ReferencedObjectIdAttribute get a ReferencedObjectType; all
        // others keep null.
        var referencedObjectIdAttribute = property.GetCustomAttribute<ReferencedObjectIdAttribute>();
        ReferencedObjectType = referencedObjectIdAttribute?.ReferencedObjectType;
    }

    public DataValueFieldId PropertyId { get; }

    public string Name { get; }

    public string CategoryName { get; }

    public string Clarification { get; }

    public Type ValueType { get; }

    public PropertyEditMode EditMode { get; }

    public TypeDefinitionId ValueTypeDefinitionId { get; }

    public PropertyInfo PropertyInfo { get; }

    /// <summary>
    /// For these properties the serialized type is the same as the value type.
    /// </summary>
    public Type SerializedValueType => ValueType;
    private IFamilyDescription FamilyDescription { get; }

    /// <summary>
    /// Always succeeds, because the constructor requires a family description.
    /// </summary>
    public bool TryGetFamilyDescription(out IFamilyDescription familyDescription)
    {
        familyDescription = FamilyDescription;
        return true;
    }

    public string? Watermark { get; }

    public LockState LockState { get; }

    /// <summary>
    /// No valid enum range is defined for these properties, so the list is always empty.
    /// </summary>
    public IReadOnlyList<CustomEnumValue> RangeValidValues
        => Array.Empty<CustomEnumValue>();

    public ReferencedObjectType? ReferencedObjectType { get; }
}
