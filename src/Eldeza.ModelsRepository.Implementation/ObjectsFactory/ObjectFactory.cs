/*
 * Creates a repository object together with every object it owns through ownership fields, then
 * reads the new root back through the connection. Both New paths go through NewObjectInRepository,
 * which creates the root and then walks ownership fields with a ChildCreationStack: it creates
 * each child, links it to its owner and queues the child's own ownership fields. When a clone
 * source is given, each new instance is created against the matching object of that source.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.Implementation.ObjectsFactory
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ObjectFactory : IObjectFactory
    {
        private readonly IConcurrentModelObjectCreator _modelObjectCreator;
        private readonly IConcurrentRepositoryDataSchema _dataSchema;

        public ObjectFactory(IConcurrentModelObjectCreator modelObjectCreator, IConcurrentRepositoryDataSchema dataSchema)
        {
            Guard.ThrowIf.Argument.IsNull(modelObjectCreator, nameof(modelObjectCreator));
            Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));

            _modelObjectCreator = modelObjectCreator;
            _dataSchema = dataSchema;
        }

        public IRepositoryObject CreateObjectInstance(IRepositoryConnectionDataAccess connection, IDataDescriptor dataDescriptor, InstanceId id)
        {
            Guard.ThrowIf.Argument.IsNull(dataDescriptor, nameof(dataDescriptor));
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

            // Unlike the two New methods, this takes no write access; the descriptor and id go
            // straight to the model object creator.
            return _modelObjectCreator.NewModelObject(connection, dataDescriptor, id);
        }

        public T NewObjectWithTargetId<T>(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId)
            where T : class, IRepositoryObject
        {
            Guard.ThrowIf.Argument.IsNull(targetId, nameof(targetId));
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

            // The model comes from the target id itself and no clone source is passed, so only the
            // root gets a target and every child is created with a null target.
            var newInstanceId = NewObjectInRepository(typeof(T), targetId.ModelId, targetId, null, connection.WriteAccess());
            return connection.GetObject<T>(new InstanceId(newInstanceId));
        }

        public T NewObject<T>(IRepositoryConnectionDataAccess connection, ModelId modelId, IReadOnlyRepositoryObject? cloneFrom)
            where T : class, IRepositoryObject
        {
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
            return NewObjectInternal<T>(connection, typeof(T), modelId, cloneFrom);
        }

        private T NewObjectInternal<T>(IRepositoryConnectionDataAccess connection, Type objType, ModelId modelId, IReadOnlyRepositoryObject? cloneFrom)
            where T : class, IRepositoryObject
        {
            // With a clone source, the root is created against the source's data object id;
            // without one, both the target and the clone source are null.
            var newInstanceId = NewObjectInRepository(objType, modelId, cloneFrom?.Id.DataObjectId, cloneFrom, connection.WriteAccess());
            return connection.GetObject<T>(new InstanceId(newInstanceId));
        }

        private RepositoryObjectId NewObjectInRepository(Type newObjectType, ModelId modelId, RepositoryObjectId? targetId, IReadOnlyRepositoryObject? cloneFrom, IDataProviderWriteAccess dataProviderWriteAccess)
        {
            var dataDescriptor = _dataSchema.GetData(newObjectType);

            // The root is created first because its id owns the first-level children and is the
            // value returned.
            var rootId = dataProviderWriteAccess.NewInstance(modelId, dataDescriptor.DataTypeId, targetId);

            var stack = new ChildCreationStack();

            stack.Add(dataDescriptor, rootId, dataDescriptor.OwnershipFields, cloneFrom);

            while (!stack.IsEmpty)
            {
                IDataReferenceFieldDescriptor field = stack.PopChildField();
                RepositoryObjectId ownerId = stack.OwnerId;
                // The clone-side child is read from the same field of the current clone source,
                // and it is null whenever this level has no clone source.
                IReadOnlyRepositoryObject? childCloneFrom = stack.CloneFrom?.GetObjectReflection().GetReadOnlyReferenceObject<IReadOnlyRepositoryObject>(field.FieldId);
                var childDataDescriptor = _dataSchema.GetData(field.FieldType);

                //создаем дочерний объект в репозитории
                RepositoryObjectId childId = dataProviderWriteAccess.NewInstance(modelId, childDataDescriptor.DataTypeId, childCloneFrom?.Id.DataObjectId);

                //связываем дочерний объект с родительским
                dataProviderWriteAccess.SetReferenceId(ownerId, field.FieldId, childId);

                //добавляем cоздание детей дочернего объекта
                stack.Add(childDataDescriptor, childId, childDataDescriptor.OwnershipFields, childCloneFrom);

                //удаляем пустые записи из стека
                stack.PopEmptyRecords();
            }

            // Only the root id is returned; child ids survive only as references set on their
            // owners.
            return rootId;
        }
    }
}
