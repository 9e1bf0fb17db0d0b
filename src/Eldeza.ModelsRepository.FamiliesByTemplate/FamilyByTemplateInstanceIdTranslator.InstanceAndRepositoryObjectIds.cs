using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.FamiliesByTemplate
{
	internal sealed partial class FamilyByTemplateInstanceIdTranslator
	{
		/// <summary>
		/// Only ids the translation map holds translate; any other id reports false.
		/// </summary>
		public bool TryTranslateInstanceId(IReadOnlyRepositoryObjectReflection source,
										   IRepositoryObjectReflection destination,
										   InstanceId sourceId,
										   out InstanceId translatedId)
		{
			Guard.ThrowIf.Argument.IsNull(source, nameof(source));
			Guard.ThrowIf.Argument.IsNull(destination, nameof(destination));

			return _instanceIdsMap.TryGetValue(sourceId, out translatedId);
		}

		/// <summary>
		/// Looks the object id up among the data object ids of the translation map's pairs.
		/// </summary>
		public bool TryTranslateRepositoryObjectId(IReadOnlyRepositoryObjectReflection source,
												   IRepositoryObjectReflection destination,
												   RepositoryObjectId sourceId,
												   [MaybeNullWhen(false)] out RepositoryObjectId translatedId)
		{
			Guard.ThrowIf.Argument.IsNull(source, nameof(source));
			Guard.ThrowIf.Argument.IsNull(destination, nameof(destination));

			return _repositoryObjectIdsMap.TryGetValue(sourceId, out translatedId);
		}
	}
}
