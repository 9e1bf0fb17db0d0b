/*
 * Concurrent-marked lookup that yields the custom families referring back to a given custom family
 * description.
 */
using System.Collections.Generic;
using Eldeza.Interceptors.Enhancement.ConcurrentFoundation;

namespace Eldeza.ModelsRepository.Families;

[Concurrent]
public interface IConcurrentFamilyBackwardReferenceProvider
{
	IEnumerable<IReadOnlyCustomFamily> GetBackwardReferences(
		IReadOnlyCustomFamilyDescription family);
}
