/*
 * Copies per-instance field values and "opened" flags from a source object to a destination
 * object. Every field id is translated through an InstanceIdTranslator built on the cloning
 * session. Values are written first and opened flags second. Fields whose ids cannot be translated
 * are skipped silently. Writing uses a setter picked by the value's type, and the translator is
 * passed along to it.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.Objects;

using Prisarix.Collections.WriteProtected.ReadOnly.List;




namespace Eldeza.ModelsRepository.Cloning.Implementation;


[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ModelObjectInstanceValueFieldsCopier : IModelObjectInstanceValueFieldsCopier {

	private readonly IConcurrentInstanceFieldSettersAccessor _fieldSettersAccessor;





	public ModelObjectInstanceValueFieldsCopier(IConcurrentInstanceFieldSettersAccessor fieldSettersAccessor) {
		Guard.ThrowIf.Argument.IsNull(fieldSettersAccessor);

		_fieldSettersAccessor = fieldSettersAccessor;
	}





	/// <summary>
	/// Copies exactly the given values and opened fields; unlike the overload below, it leaves the
	/// destination's existing values in place.
	/// </summary>
	public void CopyInstanceValueFields(IReadOnlyRepositoryObjectReflection source, ReadOnlyList<InstanceValue> sourceInstanceValues,
		ReadOnlyList<InstanceFieldId> sourceOpenedFields, IRepositoryObjectReflection destination, ICloningSession cloningSession) {

		Guard.ThrowIf.Argument.IsStructNotInitialized(sourceOpenedFields.IsValid, nameof(sourceOpenedFields));
		Guard.ThrowIf.Argument.IsStructNotInitialized(sourceInstanceValues.IsValid, nameof(sourceInstanceValues));
		Guard.ThrowIf.Argument.IsNull(source);
		Guard.ThrowIf.Argument.IsNull(destination);
		Guard.ThrowIf.Argument.IsNull(cloningSession);

		// A single translator is shared by all fields in this call, so each one resolves against
		// the same session state.
		var translator = new InstanceIdTranslator(cloningSession);
		foreach (var (sourceFieldId, valueField) in sourceInstanceValues) {
			TryCopyInstanceValueField(source, destination, sourceFieldId, translator, valueField);
		}

		foreach (var sourceFieldId in sourceOpenedFields) {
			TryOpenField(source, destination, translator, sourceFieldId);
		}
	}

	public void CopyInstanceValueFields(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination, ICloningSession cloningSession) {
		Guard.ThrowIf.Argument.IsNull(cloningSession);
		Guard.ThrowIf.Argument.IsNull(destination);
		Guard.ThrowIf.Argument.IsNull(source);

		// The destination's current-context values are cleared first, so only the source's values
		// remain afterwards.
		ClearFamiliesState(destination);
		var translator = new InstanceIdTranslator(cloningSession);
		foreach (var (sourceFieldId, valueField) in source.GetCurrentContextInstanceValues()) {
			TryCopyInstanceValueField(source, destination, sourceFieldId, translator, valueField);
		}

		// Opened flags come after values, so a field is opened only once any value for it has been
		// written.
		foreach (var sourceFieldId in source.GetCurrentContextOpenedFields()) {
			TryOpenField(source, destination, translator, sourceFieldId);
		}
	}

	private static void TryOpenField(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination, InstanceIdTranslator translator,
		InstanceFieldId sourceFieldId) {

		if (translator.TryTranslateInstanceFieldId(source, destination, sourceFieldId, out var translatedFieldId)) {
			destination.SetInstanceValueOpened(translatedFieldId, true);
		}
	}

	private void TryCopyInstanceValueField(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination,
		InstanceFieldId sourceFieldId, InstanceIdTranslator translator, IDataField valueField) {

		// Each copied field must belong to a family whose top object is the source itself; any
		// other field throws.
		if (sourceFieldId.FamilyId.TopObjectId != source.Id.DataObjectId) {
			throw new InvalidOperationException("Try clone foreign instance field");
		}

		// A field whose family cannot be mapped to the destination is dropped without error.
		if (!translator.TryTranslateInstanceFieldId(source, destination, sourceFieldId, out var translatedId)) {
			return;
		}

		// The cast throws InvalidCastException if the stored value is not an IEvaluableValue.
		var value = (IEvaluableValue)valueField.GetValue();
		var fieldType = value.ValueType;
		// The setter is chosen by the value's runtime type, not by the field's declared type.
		var setter = _fieldSettersAccessor.GetSetter(fieldType);
		setter.SetInstanceField(source, destination, translatedId, value, translator, false);
	}

	private static void ClearFamiliesState(IRepositoryObjectReflection destination) {
		var instanceValues = destination.GetCurrentContextInstanceValues();
		foreach (var (sourceFieldId, _) in instanceValues) {
			destination.ClearInstanceValue(sourceFieldId);
		}
	}
}
