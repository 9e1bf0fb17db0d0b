/*
 * A writable property description. Name, category, clarification and valid values can be set,
 * while the id and value type are fixed. AsReadOnly hides the inherited accessor with a typed
 * read-only one.
 */
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Families;

public interface IRepositoryPropertyDescription : IReadWriteRepositoryObject
{
	public DataValueFieldId PropertyId { get; }
	
	public string Name { get; set; }
	
	public string? CategoryName { get; set; }
	
	public string? Clarification { get; set; }
	
	public TypeDefinitionId ValueTypeDefinitionId { get; }
	
	public IReadOnlyList<CustomEnumValue> RangeValidValues { get; set; }
	
	public new IReadOnlyRepositoryPropertyDescription AsReadOnly();
}
