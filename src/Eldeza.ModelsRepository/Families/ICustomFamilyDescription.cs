/*
 * Writable and read-only views of a custom family description, which is a repository root object.
 * The writable form edits the name, facade id, option type and property descriptions. AsReadOnly
 * yields the read-only form, which adds only the option type to the general family description.
 */
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.ModelsRepository.Families;

public interface ICustomFamilyDescription : IReadWriteRepositoryRootObject
{
	public FamilyFacadeId FacadeId { get; set; }
	
	public string Name { get; set; }
	
	public CustomOptionType OptionType { get; set; }
	
	public IEnumerable<IPropertyDescription> Properties { get; }

	public IRepositoryPropertyDescription AddPropertyDescription(string name, TypeDefinitionId propertyType);
	
	/// <summary>
	/// Unlike the name-only overload above, the caller supplies the field id here, and the category
	/// name is optional.
	/// </summary>
	public IRepositoryPropertyDescription AddPropertyDescription(DataValueFieldId propertyId, TypeDefinitionId propertyType, string name, string categoryName = null);

	public bool TryRemovePropertyDescription(DataValueFieldId fieldId);
	
	/// <summary>
	/// Every editable attribute is a parameter, so a call supplies the full set; category and
	/// clarification may be null.
	/// </summary>
	public void UpdatePropertyDescription(DataValueFieldId propertyId, string newName, string? newCategoryName, string? newClarification, IReadOnlyList<CustomEnumValue> rangeValidValues);

	public IReadOnlyCustomFamilyDescription AsReadOnly();
}

public interface IReadOnlyCustomFamilyDescription : IFamilyDescription, IReadOnlyRepositoryRootObject
{
	public CustomOptionType OptionType { get; }
}
