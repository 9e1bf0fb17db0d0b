/*
 * Base family data adding one field, PropertiesOrder, which maps property field ids to ints; the
 * protected constructor leaves creation to derived classes.
 */
using System.Collections.Generic;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

public class FamilyData : RepositoryObjectData
{
	protected FamilyData()
	{
		PropertiesOrder = NewValueField<IReadOnlyDictionary<DataValueFieldId, int>>(FamilyDataFieldIds.PropertiesOrder);
	}

	public DataValueField<IReadOnlyDictionary<DataValueFieldId, int>> PropertiesOrder { get; }
}
