/*
 * Maps identifiers from a source repository object to their counterparts for a destination during
 * a cloning session. Instance field ids reduce to instance ids, and instance ids reduce to
 * repository object ids: the object's own id plus every id on its context path. Each object id is
 * resolved by trying, in turn, the session's clone map, a same-connection shortcut and a lookup of
 * the source object through the session. The outcome is all-or-nothing: if any one id cannot be
 * resolved, the whole call returns false with a default output.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;


namespace Eldeza.ModelsRepository.Cloning.Implementation;


internal sealed class InstanceIdTranslator : IInstanceIdTranslator {

	/// <summary>
	/// Supplies both the clone map and the translated-object lookup used to resolve every object
	/// id.
	/// </summary>
	private readonly ICloningSession _cloningSession;





	public InstanceIdTranslator(ICloningSession cloningSession) {
		Guard.ThrowIf.Argument.IsNull(cloningSession);

		_cloningSession = cloningSession;
	}





	/// <summary>
	/// Only the family part is translated; the data field id is copied unchanged into the new field
	/// id.
	/// </summary>
	public bool TryTranslateInstanceFieldId(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination, InstanceFieldId sourceFieldId, out InstanceFieldId translatedFieldId) {
		Guard.ThrowIf.Argument.IsNull(source);
		Guard.ThrowIf.Argument.IsNull(destination);

		var familyId = sourceFieldId.FamilyId.AsUntyped();
		if (!TryTranslateInstanceId(source, destination, familyId, out var translatedFamilyId)) {
			translatedFieldId = default;
			return false;
		}

		translatedFieldId = new InstanceFieldId(new FamilyId(ref translatedFamilyId), sourceFieldId.DataFieldId);
		return true;
	}

	public bool TryTranslateInstanceId(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination, InstanceId sourceId, out InstanceId translatedId) {
		Guard.ThrowIf.Argument.IsNull(source);
		Guard.ThrowIf.Argument.IsNull(destination);

		var sourceObjectId = sourceId.DataObjectId;
		if (!TryTranslateRepositoryObjectId(source, destination, sourceObjectId, out var translatedObjectId)) {
			translatedId = default;
			return false;
		}

		var sourceContextPath = sourceId.ContextId.RootPathId;
		// The translated path has the same length as the source path; an empty path yields an
		// empty translated path.
		var translatedContextPathItems = new RepositoryObjectId[sourceContextPath.Length];
		// Walking the path from its end and filling the array from its last index keeps source
		// order: for a path [A, B, C], C lands at index 2, B at 1 and A at 0.
		var items = sourceContextPath.Length - 1;
		foreach (var objectId in sourceContextPath.Backward()) {
			// One untranslatable element on the context path fails the whole instance id, even
			// when its own object id translated.
			if (!TryTranslateRepositoryObjectId(source, destination, objectId, out var translatedContextPathId)) {
				translatedId = default;
				return false;
			}

			translatedContextPathItems[items--] = translatedContextPathId;
		}

		translatedId = new InstanceId(translatedObjectId, InstanceContextId.FromPath(new ContextPath(translatedContextPathItems)));
		return true;
	}

	public bool TryTranslateOptionalProductInstanceId(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination, Optional<ProductInstanceId> sourceId, out Optional<ProductInstanceId> translatedId) {
		Guard.ThrowIf.Argument.IsNull(destination);
		Guard.ThrowIf.Argument.IsNull(source);

		// An unset optional counts as success and stays unset in the destination.
		if (!sourceId.HasValue) {
			translatedId = Optional<ProductInstanceId>.None;
			return true;
		}

		if (TryTranslateInstanceId(source, destination, sourceId.Value.AsUntyped(), out var translatedValue)) {
			translatedId = new ProductInstanceId(ref translatedValue);
			return true;
		}

		translatedId = default;
		return false;
	}

	public bool TryTranslateRepositoryObjectId(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination, RepositoryObjectId sourceId, [MaybeNullWhen(false)] out RepositoryObjectId translatedId) {
		Guard.ThrowIf.Argument.IsNull(sourceId);
		Guard.ThrowIf.Argument.IsNull(source);
		Guard.ThrowIf.Argument.IsNull(destination);

		// Ids without a generated part are resolved directly.
		if (sourceId.GeneratedId is null) {
			return TryTranslateDataObjectIdWithoutContext(source, destination, sourceId, out translatedId);
		}

		// The generated part is stripped before lookup and reattached unchanged afterwards, so
		// only the base id is mapped.
		if (!TryTranslateDataObjectIdWithoutContext(source, destination, sourceId.WithGeneratedId(null), out var copiedObjectIdWithoutGeneratedPart)) {
			translatedId = null;
			return false;
		}

		translatedId = copiedObjectIdWithoutGeneratedPart.WithGeneratedId(sourceId.GeneratedId);
		return true;
	}

	private bool TryTranslateDataObjectIdWithoutContext(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination, RepositoryObjectId sourceId, [MaybeNullWhen(false)] out RepositoryObjectId translatedId) {
		// An object already cloned in this session wins over every other rule.
		if (_cloningSession.CloneMap.TryGetClone<IReadWriteRepositoryObject>(sourceId, out var existingClone)) {
			translatedId = existingClone.Id.DataObjectId;
			return true;
		}

		// Within one repository connection, ids are shared, so the source id is reused as is.
		if (source.BelongToSameRepositoryConnection(destination)) {
			translatedId = sourceId;
			return true;
		}

		// Fails if the source cannot find an object for this id, before the session is asked for a
		// translation.
		if (!source.TryGetObject(sourceId, out var sourceObject)) {
			translatedId = null;
			return false;
		}

		if (_cloningSession.TryGetTranslatedObject(sourceObject, out var translatedObject)) {
			translatedId = translatedObject.Id.DataObjectId;
			return true;
		}

		translatedId = null;
		return false;
	}
}
