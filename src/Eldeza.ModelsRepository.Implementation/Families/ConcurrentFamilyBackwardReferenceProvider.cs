/*
 * Finds the custom families whose custom-family-description data field refers back to the given
 * description. It uses the description's object reflection, and one instance is kept per project
 * lifetime scope.
 */
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Implementation.Families
{
	[Core.Container.Attributes.InstancePerMatchingLifetimeScopeAttribute(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
	internal sealed class ConcurrentFamilyBackwardReferenceProvider : IConcurrentFamilyBackwardReferenceProvider
	{
		public IEnumerable<IReadOnlyCustomFamily> GetBackwardReferences(IReadOnlyCustomFamilyDescription family)
		{
			// A null family is rejected before its reflection is touched.
			Guard.ThrowIf.Argument.IsNull(family, nameof(family));

			return family
				.GetObjectReflection()
				.GetReadOnlyBackwardReferences<IReadOnlyCustomFamily>(CustomFamilyDataFieldIds.CustomFamilyDescription);
		}
	}

}
