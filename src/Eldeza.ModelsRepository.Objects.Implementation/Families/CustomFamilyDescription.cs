/*
 * Stores the description of a user-defined family as a repository root object. Its name, facade id
 * and option type, plus a list of custom property descriptions, live in the backing data record
 * and are read and written through GetValue/SetValue and GetCollection. Callers build the property
 * list with AddPropertyDescription, edit or remove entries by field id, and read them through the
 * read-only Properties view. CreateFamily asks a connection for a new custom family object and
 * passes this description to that object's Initialize.
 */
namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;

[DataType("CustomFamilyDescription")]
internal sealed class CustomFamilyDescription : RepositoryRootObject<CustomFamilyDescriptionData>, ICustomFamilyDescription, IReadOnlyCustomFamilyDescription
{
    public CustomFamilyDescription(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess,
        IDataDescriptor<CustomFamilyDescription, CustomFamilyDescriptionData, ICustomFamilyDescription, IReadOnlyCustomFamilyDescription> dataDescriptor)
        : base(id, connectionDataAccess, dataDescriptor)
    {
        // These guards run only after the base constructor has already been handed both arguments.
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        Guard.ThrowIf.Argument.IsNull(dataDescriptor);
    }

    public FamilyFacadeId FacadeId
    {
        get => this.GetValue<FamilyFacadeId>(Data.FamilyId);
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            this.SetValue(Data.FamilyId, value);
        }
    }

    /// <summary>
    /// The family type is fixed and does not depend on anything stored in the data record.
    /// </summary>
    public Type FamilyType => typeof(ICustomFamily);

    public CustomOptionType OptionType
    {
        get => this.GetValue<CustomOptionType>(Data.OptionType);
        set => this.SetValue(Data.OptionType, value);
    }

    public string Name
    {
        get => this.GetValue<string>(Data.Name);
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            this.SetValue(Data.Name, value);
        }
    }

    /// <summary>
    /// Every custom family has fixed traits: it is never necessary, is appendable, allows
    /// cyclic dependencies at component level, and is always a single family.
    /// </summary>
    public bool IsNecessary => false;

    public FamilyAccessibility Accessibility => FamilyAccessibility.Appendable;

    public bool DisallowCyclicDependenciesAtComponentLevel => false;

    public bool IsSingleFamily => true;

    /// <summary>
    /// This is the writable view of the same Data.CustomProperties field that Properties exposes
    /// read-only. Because it is private, outside changes go through the add, remove and update
    /// methods.
    /// </summary>
    private IReferenceCollection<IRepositoryPropertyDescription> CustomProperties => GetCollection<IRepositoryPropertyDescription, IReadOnlyRepositoryPropertyDescription>(Data.CustomProperties);

    public IEnumerable<IPropertyDescription> Properties => GetCollectionReadOnlyReferences<IRepositoryPropertyDescription, IReadOnlyRepositoryPropertyDescription>(Data.CustomProperties);

    public IRepositoryPropertyDescription AddPropertyDescription(string name, TypeDefinitionId propertyType)
    {
        Guard.ThrowIf.Argument.IsNull(propertyType);
        Guard.ThrowIf.Argument.IsNull(name);

        // A fresh GUID string becomes the field id, and the category is left at its default.
        // Repeated calls with the same name therefore add separate entries.
        return AddPropertyDescription(new DataValueFieldId(Guid.NewGuid().ToString()), propertyType, name);
    }

    public IRepositoryPropertyDescription AddPropertyDescription(DataValueFieldId propertyId, TypeDefinitionId propertyType, string name, string? categoryName = default)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(propertyType);
        Guard.ThrowIf.Argument.IsNull(propertyId);

        var customProperties = CustomProperties;
        // The element is created inside the collection, and Init must follow immediately to give
        // it its id, type, name and category. No check here rejects a propertyId already in the
        // list. Lookups by id return the first match.
        var property = (IRepositoryPropertyDescriptionInit)customProperties.New<IRepositoryPropertyDescription>(); //casting: read-object not available through factory methods
        property.Init(propertyId, propertyType, name, categoryName);
        return property;
    }

    public IReadOnlyCustomFamilyDescription AsReadOnly() => this;

    public bool TryRemovePropertyDescription(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        // The writable collection is searched rather than Properties, so the object found can be
        // passed to Remove. A missing id yields false instead of an exception.
        var property = TryGetRepositoryPropertyDescription(fieldId);
        if (property == null)
            return false;

        this.CustomProperties.Remove(property);

        return true;
    }

    public void UpdatePropertyDescription(DataValueFieldId propertyId, string newName, string newCategoryName, string newClarification, IReadOnlyList<CustomEnumValue>? rangeValidValues)
    {
        Guard.ThrowIf.Argument.IsNull(newCategoryName);
        Guard.ThrowIf.Argument.IsNull(newName);
        Guard.ThrowIf.Argument.IsNull(propertyId);
        Guard.ThrowIf.Argument.IsNull(newClarification);

        var property = TryGetRepositoryPropertyDescription(propertyId);
        // Unlike TryRemovePropertyDescription, an unknown propertyId throws here.
        Guard.ThrowIf.Variable.IsNull(property);

        property.Name = newName;
        property.CategoryName = newCategoryName;
        property.Clarification = newClarification;
        // A null list is stored as an empty immutable array, so the property never holds null.
        property.RangeValidValues = rangeValidValues ?? ImmutableArray<CustomEnumValue>.Empty;
    }

    public IPropertyDescription GetPropertyDescription(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        // First throws InvalidOperationException when no property has this id, before the guard
        // below is reached. TryGetPropertyDescription avoids that exception.
        var propertyDescription = this.Properties.First(x => x.PropertyId == fieldId);
        Guard.ThrowIf.Variable.IsNull(propertyDescription);

        return propertyDescription;
    }

    public bool TryGetPropertyDescription(DataValueFieldId fieldId, [MaybeNullWhen(false)] out IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        // FirstOrDefault gives null when no entry matches, which makes the method return false.
        propertyDescription = this.Properties.FirstOrDefault(x => x.PropertyId == fieldId);
        return propertyDescription != null;
    }

    private IRepositoryPropertyDescription? TryGetRepositoryPropertyDescription(DataValueFieldId fieldId)
    {
        return this.CustomProperties.FirstOrDefault(x => x.PropertyId == fieldId);
    }

    public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, ModelId modelId)
    {
        Guard.ThrowIf.Argument.IsNull(connection);

        // The new object is created for modelId and then linked to this description through
        // Initialize. modelId itself is not guarded here.
        var family = connection.NewObject<ICustomFamily>(modelId);
        family.Initialize(this);

        return family;
    }

    public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId)
    {
        Guard.ThrowIf.Argument.IsNull(targetId);
        Guard.ThrowIf.Argument.IsNull(connection);

        // This is the same as the overload above, except that the connection creates the object
        // under the caller-chosen targetId.
        var family = connection.NewObjectWithTargetId<ICustomFamily>(targetId);
        family.Initialize(this);

        return family;
    }
}
