/*
 * Concurrent-marked source of range valid values: they are read for a property instance and
 * written per instance field id.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Interceptors.Enhancement.ConcurrentFoundation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.ObjectsProperties;

[Concurrent]
public interface IConcurrentPropertyRangeValidValuesProvider
{
	public RangeValues GetRangeValidValues(IReadOnlyPropertyInstance propertyInstance);
	
	public void SetRangeValidValues(InstanceFieldId fieldId, RangeValues values);
}
