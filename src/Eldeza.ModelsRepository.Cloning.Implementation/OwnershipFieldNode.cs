/*
 * A traversal node for an object held by an owner through an ownership reference field. Cloning it
 * creates nothing: it reads the object the destination already holds in that field and records it
 * in the session as the clone of the source object. Two nodes are equal when owner id, object id
 * and field id all match.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;




namespace Eldeza.ModelsRepository.Cloning.Implementation;


internal sealed class OwnershipFieldNode : ITraverseNode, IEquatable<OwnershipFieldNode> {

	private readonly IDataReferenceFieldDescriptor _fieldDescriptor;





	public OwnershipFieldNode(IReadOnlyRepositoryObject owner, IReadOnlyRepositoryObject @object, IDataReferenceFieldDescriptor fieldDescriptor) {
		Guard.ThrowIf.Argument.IsNull(owner);
		Guard.ThrowIf.Argument.IsNull(@object);
		Guard.ThrowIf.Argument.IsNull(fieldDescriptor);

		Owner = owner;
		Object = @object;
		_fieldDescriptor = fieldDescriptor;
	}





	public IReadOnlyRepositoryObject Owner { get; }
	public IReadOnlyRepositoryObject Object { get; }





	public void Clone(IRepositoryObjectReflection destination, ICloningSession cloningSession, CloningParameters cloningParameters) {
		Guard.ThrowIf.Argument.IsNull(destination);
		Guard.ThrowIf.Argument.IsNull(cloningSession);

		// The null context reads the field in the destination's current context; the guard throws
		// if the field is empty there.
		var destinationOwnershipReference = destination.GetReferenceObject<IReadWriteRepositoryObject>(_fieldDescriptor.FieldId, (InstanceContextId?)null);
		Guard.ThrowIf.Variable.IsNull(destinationOwnershipReference);

		// Later id translations for Object resolve to this existing destination object through the
		// session.
		cloningSession.AppendClonedPair(Object, destinationOwnershipReference);
	}

	public override bool Equals(object? obj) {
		return Equals(obj as OwnershipFieldNode);
	}

	public override int GetHashCode() {
		// Uses the same three parts as Equals, so equal nodes hash alike.
		return HashCode.Combine(Owner.Id.GetHashCode(), Object.Id.GetHashCode(), _fieldDescriptor.FieldId.GetHashCode());
	}

	public bool Equals(OwnershipFieldNode? other) {
		if (other is null) {
			return false;
		}

		if (ReferenceEquals(this, other)) {
			return true;
		}

		return Owner.Id.Equals(other.Owner.Id) && Object.Id.Equals(other.Object.Id) && _fieldDescriptor.FieldId.Equals(other._fieldDescriptor.FieldId);
	}
}
