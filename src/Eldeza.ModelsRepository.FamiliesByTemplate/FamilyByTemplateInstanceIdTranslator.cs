/*
 * Maps ids from a source object to its copy using a fixed source-to-destination instance id map
 * given at construction, from which a second map over data object ids is derived. A field id is
 * translated by mapping only its family part through TryTranslateInstanceId and keeping its data
 * field part. An absent optional product instance id is not rejected but replaced by a default
 * destination product instance id. Failed translations return false and leave the out value at
 * default.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Cloning.Implementation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.FamiliesByTemplate
{
	internal sealed partial class FamilyByTemplateInstanceIdTranslator : IInstanceIdTranslator
	{
		#region Private Fields

		/// <summary>
		/// Returned by TryTranslateOptionalProductInstanceId when the source id is absent, so the
		/// copy is still bound to a product instance.
		/// </summary>
		private readonly ProductInstanceId _defaultOptionalProductInstanceId;

		private readonly ConstantDictionary<InstanceId, InstanceId> _instanceIdsMap;

		private readonly ConstantDictionary<RepositoryObjectId, RepositoryObjectId> _repositoryObjectIdsMap;

		#endregion Private Fields

		#region Initialization

		public FamilyByTemplateInstanceIdTranslator(ConstantDictionary<InstanceId, InstanceId> translationMap,
													ProductInstanceId defaultOptionalProductInstanceId)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(translationMap.IsValid, nameof(translationMap));
			Guard.ThrowIf.Argument.IsStructNotInitialized(defaultOptionalProductInstanceId.IsValid, nameof(defaultOptionalProductInstanceId));

			_defaultOptionalProductInstanceId = defaultOptionalProductInstanceId;
			_instanceIdsMap = translationMap;
			// Derived once from the same pairs, projecting each key and value onto its
			// DataObjectId; for example, an entry A→B also gives A.DataObjectId→B.DataObjectId.
			_repositoryObjectIdsMap = translationMap.ToConstantDictionary(keySelector: kv => kv.Key.DataObjectId,
																		  valueSelector: v => v.Value.DataObjectId);
		}

		#endregion Initialization

		#region Public Methods

		/// <summary>
		/// Only the family part is remapped and DataFieldId is copied unchanged, so the field is
		/// looked up under the translated family in the destination; on failure translatedFieldId
		/// is default.
		/// </summary>
		public bool TryTranslateInstanceFieldId(IReadOnlyRepositoryObjectReflection source,
												IRepositoryObjectReflection destination,
												InstanceFieldId sourceFieldId,
												out InstanceFieldId translatedFieldId)
		{
			Guard.ThrowIf.Argument.IsNull(source, nameof(source));
			Guard.ThrowIf.Argument.IsNull(destination, nameof(destination));

			FamilyId sourceFamilyId = sourceFieldId.FamilyId;
			InstanceId sourceCommonId = sourceFamilyId.AsUntyped();

			if (!TryTranslateInstanceId(source, destination, sourceCommonId, out InstanceId translatedCommonId))
			{
				translatedFieldId = default;
				return false;
			}

			var translatedFamilyId = new FamilyId(translatedCommonId);

			translatedFieldId = new InstanceFieldId(translatedFamilyId, sourceFieldId.DataFieldId);

			return true;
		}

		public bool TryTranslateOptionalProductInstanceId(IReadOnlyRepositoryObjectReflection source,
														  IRepositoryObjectReflection destination,
														  Optional<ProductInstanceId> sourceId,
														  out Optional<ProductInstanceId> translatedId)
		{
			// An empty source still succeeds, yielding the default destination id instead of an
			// empty Optional.
			if (!sourceId.HasValue)
			{
				translatedId = _defaultOptionalProductInstanceId;

				return true;
			}
			else if (_instanceIdsMap.TryGetValue(sourceId.Value.AsUntyped(), out InstanceId destinationCommonInstanceId))
			{
				translatedId = new ProductInstanceId(destinationCommonInstanceId);

				return true;
			}
			else
			{
				translatedId = default;

				return false;
			}
		}

		#endregion Public Methods
	}
}
