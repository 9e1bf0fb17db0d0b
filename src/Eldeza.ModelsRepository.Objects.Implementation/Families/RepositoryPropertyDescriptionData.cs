/*
 * Declares the stored fields of a repository property description: the described property's field
 * id, its name, category, value type, a clarification text and a list of valid enum values. Each
 * field is created in the constructor against its id from
 * RepositoryPropertyDescriptionDataFieldIds, so adding a field takes both a new id and a
 * NewValueField call.
 */
using System.Collections.Generic;

using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

internal sealed class RepositoryPropertyDescriptionData : RepositoryObjectData
{
	public RepositoryPropertyDescriptionData()
	{
		PropertyId = NewValueField<DataValueFieldId>(RepositoryPropertyDescriptionDataFieldIds.PropertyId);
		Name = NewValueField<string>(RepositoryPropertyDescriptionDataFieldIds.Name);
		CategoryName = NewValueField<string>(RepositoryPropertyDescriptionDataFieldIds.CategoryName);
		ValueTypeDefinitionId = NewValueField<TypeDefinitionId>(RepositoryPropertyDescriptionDataFieldIds.ValueTypeDefinitionId);
		Clarification = NewValueField<string>(RepositoryPropertyDescriptionDataFieldIds.Clarification);
		RangeValidValues = NewValueField<IReadOnlyList<CustomEnumValue>>(RepositoryPropertyDescriptionDataFieldIds.RangeValidValues);
	}

	public DataValueField<DataValueFieldId> PropertyId { get; }
	public DataValueField<string> CategoryName { get; }
	public DataValueField<string> Name { get; }
	public DataValueField<TypeDefinitionId> ValueTypeDefinitionId { get; }
	public DataValueField<string> Clarification { get; }
	public DataValueField<IReadOnlyList<CustomEnumValue>> RangeValidValues { get; }
}
