/*
 * Immutable description of a property: its name, category, field id, type definition,
 * clarification text, list of valid values, edit mode and an optional referenced object type. The
 * constructor stores each argument as given, so the valid-values list is shared with the caller.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData;

public sealed class PropertyData : IPropertyData
{
    public PropertyData(
        string name,
        string categoryName,
        DataValueFieldId propertyId,
        ITypeDefinition type,
        string clarification,
        IReadOnlyList<CustomEnumValue> rangeValidValues,
        PropertyEditMode editMode,
        ReferencedObjectType? linkedObjectType)
    {
        // Every reference argument is rejected when null. The edit mode is not checked, and the
        // linked object type may be null.
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(categoryName);
        Guard.ThrowIf.Argument.IsNull(propertyId);
        Guard.ThrowIf.Argument.IsNull(type);
        Guard.ThrowIf.Argument.IsNull(clarification);
        Guard.ThrowIf.Argument.IsNull(rangeValidValues);
        Name = name;
        CategoryName = categoryName;
        Id = propertyId;
        Type = type;
        Clarification = clarification;
        RangeValidValues = rangeValidValues;
        EditMode = editMode;
        // The constructor argument named linkedObjectType is stored and exposed as
        // ReferencedObjectType.
        ReferencedObjectType = linkedObjectType;
    }

    public string Name { get; }
    public string CategoryName { get; }
    public DataValueFieldId Id { get; }

    public ITypeDefinition Type { get; }
    public string Clarification { get; }
    public PropertyEditMode EditMode { get; }
    public IReadOnlyList<CustomEnumValue> RangeValidValues { get; }
    public ReferencedObjectType? ReferencedObjectType { get; }
}
