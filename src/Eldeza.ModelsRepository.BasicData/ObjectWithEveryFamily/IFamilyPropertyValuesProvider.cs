/*
 * Gives an object's property values grouped by family facade, each group keyed by data field; a
 * value is reachable by facade or by its field id within the hierarchy.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily
{
	public interface IFamilyPropertyValuesProvider
	{
		IEnumerable<KeyValuePair<FamilyFacadeId, IPropertyValuesProvider>> PropertyValues { get; }
		bool TryGetValues(FamilyFacadeId facadeId, [MaybeNullWhen(false)] out IPropertyValuesProvider valuesProvider);
		bool TryGetValue(FamilyFieldIdInHierarchy familyFieldId, [MaybeNullWhen(false)] out object value);
	}
}
