/*
 * Contract that turns a family description into its data, with no repository read access passed
 * in.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;

public interface IConcurrentFamilyDescriptionDataProvider
{
	IFamilyDescriptionData GetData(IFamilyDescription familyDescription);
}
