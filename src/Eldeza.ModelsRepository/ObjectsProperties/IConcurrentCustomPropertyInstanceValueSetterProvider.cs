/*
 * Concurrent-marked registry of custom value setters keyed by instance field id.
 * SetCustomValueSetter registers a setter for a field, and TryGetCustomValueSetter reports through
 * its bool whether one is available.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Interceptors.Enhancement.ConcurrentFoundation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.ObjectsProperties;

[Concurrent]
public interface IConcurrentCustomPropertyInstanceValueSetterProvider
{
	public bool TryGetCustomValueSetter(InstanceFieldId fieldId,
		[MaybeNullWhen(false)] out ICustomPropertyInstanceValueSetter instanceValueSetter);
	
	public void SetCustomValueSetter(InstanceFieldId fieldId, ICustomPropertyInstanceValueSetter valueSetter);
}
