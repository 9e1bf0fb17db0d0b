/*
 * Contract that returns a family's owner data together with its kind, read from the family through
 * a repository read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Family;

public interface IConcurrentFamilyOwnerDataProvider
{
	FamilyOwnerDataWithKind GetOwnerData(IReadOnlyFamily family, IRepositoryReadAccess readAccess);
}
