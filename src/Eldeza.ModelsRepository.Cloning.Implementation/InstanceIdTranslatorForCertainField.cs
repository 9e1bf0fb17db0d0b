/*
 * Fixes a translator, a source, a destination and a destination field into one value, so callers
 * translate ids without repeating them. The instance-based translations also require that the
 * translated id belongs to the same model as the destination field's family object; otherwise they
 * return false, even though a translated id was still written to the out parameter. Plain
 * repository object ids are passed through with no model check.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;




namespace Eldeza.ModelsRepository.Cloning.Implementation;


internal readonly partial struct InstanceIdTranslatorForCertainField {

	private readonly IInstanceIdTranslator _translator;
	private readonly IReadOnlyRepositoryObjectReflection _source;
	private readonly IRepositoryObjectReflection _destination;
	/// <summary>
	/// Its family's data object supplies the model id that every instance-based translation is
	/// checked against.
	/// </summary>
	private readonly InstanceFieldId _destinationFieldId;





	public InstanceIdTranslatorForCertainField(IInstanceIdTranslator translator, IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination, InstanceFieldId destinationFieldId) {
		Guard.ThrowIf.Argument.IsNull(destination);
		Guard.ThrowIf.Argument.IsNull(source);
		Guard.ThrowIf.Argument.IsNull(translator);

		_translator = translator;
		_source = source;
		_destination = destination;
		_destinationFieldId = destinationFieldId;
	}





	public bool TryTranslateInstanceFieldIdToFieldModel(InstanceFieldId sourceId, out InstanceFieldId translatedId) {
		// The model check runs only after a successful translation, because && short-circuits.
		return _translator.TryTranslateInstanceFieldId(_source, _destination, sourceId, out translatedId)
			&& DoesBelongToFieldModel(translatedId);
	}

	public bool TryTranslateInstanceIdToFieldModel(InstanceId sourceId, out InstanceId translatedId) {
		return _translator.TryTranslateInstanceId(_source, _destination, sourceId, out translatedId)
			&& DoesBelongToFieldModel(translatedId);
	}

	public bool TryTranslateOptionalProductInstanceIdToFieldModel(Optional<ProductInstanceId> sourceId, out Optional<ProductInstanceId> translatedId) {
		return _translator.TryTranslateOptionalProductInstanceId(_source, _destination, sourceId, out translatedId)
			&& DoesBelongToFieldModelOrNotSet(translatedId);
	}

	/// <summary>
	/// Unlike the other translations, the result is not checked against the destination field's
	/// model.
	/// </summary>
	public bool TryTranslateRepositoryObjectId(RepositoryObjectId sourceId, [MaybeNullWhen(false)] out RepositoryObjectId translatedId) {
		Guard.ThrowIf.Argument.IsNull(sourceId);

		return _translator.TryTranslateRepositoryObjectId(_source, _destination, sourceId, out translatedId);
	}





	private bool DoesBelongToFieldModel(InstanceFieldId id) {
		return DoesBelongToFieldModel(id.FamilyId.AsUntyped());
	}

	private bool DoesBelongToFieldModel(InstanceId id) {
		// Only the model ids are compared, so any object in the same model passes, whatever its
		// context.
		return id.DataObjectId.ModelId == _destinationFieldId.FamilyId.AsUntyped().DataObjectId.ModelId;
	}

	private bool DoesBelongToFieldModelOrNotSet(Optional<ProductInstanceId> parameter) {
		// An unset value passes, matching the translator's success on an unset source.
		return !parameter.HasValue || DoesBelongToFieldModel(parameter.Value.AsUntyped());
	}
}
