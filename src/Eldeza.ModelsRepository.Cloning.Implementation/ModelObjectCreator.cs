/*
 * Creates objects of one interface type inside a model through the model's object reflection,
 * either fresh or from an existing object. It is closed over the type at runtime.
 */
using Eldeza.ModelsRepository.Objects;


namespace Eldeza.ModelsRepository.Cloning.Implementation;


internal sealed class ModelObjectCreator<TModelObject> : IModelObjectCreator
	where TModelObject : class, IReadWriteRepositoryObject {

	public IReadWriteRepositoryObject NewObject(IReadWriteRepositoryRootObject model) {
		Guard.ThrowIf.Argument.IsNull(model);

		return model.GetObjectReflection().NewObject<TModelObject>();
	}

	public IReadWriteRepositoryObject NewObject(IReadWriteRepositoryRootObject model, IReadOnlyRepositoryObject cloneFrom) {
		Guard.ThrowIf.Argument.IsNull(cloneFrom);
		Guard.ThrowIf.Argument.IsNull(model);

		return model.GetObjectReflection().NewObject<TModelObject>(cloneFrom);
	}
}
