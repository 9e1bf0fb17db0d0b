/*
 * Holds a custom family description's identity, facade id, type, name and data type, and reads its
 * model from the instance identifier's data object id.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using System;

namespace Eldeza.Collaboration.Merge.Data.Providers.Objects;

internal sealed record CustomFamilyDescriptionData(InstanceId Id, FamilyFacadeId FacadeId, Type FamilyType, string Name, DataTypeId DataTypeId) : ICustomFamilyDescriptionData, IFamilyDescriptionData, IRepositoryRootObjectData, IRepositoryObjectData
{
	public ModelId ModelId => Id.DataObjectId.ModelId;
}
