/*
 * Contract for instance field data. One method describes the field itself, and the other describes
 * one typed value of that field, both through a merge repository read access.
 */
using Eldeza.Collaboration.Merge.Data.ValueField;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.InstanceField;

public interface IConcurrentInstanceFieldDataProvider
{
	InstanceFieldData GetInstanceFieldData(
		InstanceFieldId fieldId,
		IMergeRepositoryReadAccess readAccess);

	InstanceValueData GetInstanceValueData(
		InstanceFieldId fieldId,
		IMergeRepositoryReadAccess readAccess,
		TypedObject typedValue);
}
