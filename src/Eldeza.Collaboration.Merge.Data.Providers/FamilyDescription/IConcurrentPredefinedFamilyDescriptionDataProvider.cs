/*
 * Contract that turns a predefined family description into its data, with no repository read
 * access passed in.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;

public interface IConcurrentPredefinedFamilyDescriptionDataProvider
{
	IPredefinedFamilyDescriptionData GetData(
		IPredefinedFamilyDescription familyDescription);
}
