/*
 * Contract for the property description data of one value field in a predefined family
 * description, with no read access passed in.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;

public interface IConcurrentPredefinedFamilyPropertyDescriptionDataProvider
{
	IPredefinedFamilyPropertyDescriptionData GetData(
		IPredefinedFamilyDescription familyDescription, DataValueFieldId fieldId);
}
