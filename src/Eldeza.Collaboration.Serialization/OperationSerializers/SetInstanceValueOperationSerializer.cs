/*
 * Serializes an operation that assigns a value of a schema-known type to an instance field. The
 * writer emits the type definition id for ValueType, then the instance field id, then the value
 * encoded as that type. The reader resolves the id through the schema before touching the value
 * and decodes the value as the definition's ValueType. It then hands the value to a cached generic
 * creator that casts it back into SetInstanceValueOperation<T>.
 */
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Collaboration.Serialization.Protocol;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Collections.Concurrent;
using Eldeza.Collaboration.Core;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// One closed generic per value type turns a type chosen at run time into a compile-time T. The
    /// cast throws InvalidCastException if the decoded object cannot be cast to T.
    /// </summary>
    internal sealed class SetInstanceValueOperationCreator<T> : ISetInstanceValueOperationCreator
    {
        public SetInstanceValueOperation CreateOperation(InstanceFieldId fieldId, object newValue)
        {
            ThrowIf.Argument.IsNull(newValue, nameof(newValue));
            return new SetInstanceValueOperation<T>(fieldId, (T)newValue);
        }
    }

    [AtomicOperationSerializer]
    internal sealed class SetInstanceValueOperationSerializer : AtomicOperationSerializer<SetInstanceValueOperation>
    {
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        private readonly ConcurrentDictionary<Type, ISetInstanceValueOperationCreator> _creators = new();

        public SetInstanceValueOperationSerializer(IConcurrentTypeDefinitionSchema typeDefinitionSchema) : base((byte)Protocol.OperationId.SetInstanceValue)
        {
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            _typeDefinitionSchema = typeDefinitionSchema;
        }

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));

            var typeDefinitionId = dataStream.DeserializeTypeDefinitionId();
            // Example: if the stream holds the id of the definition for a type V, then V drives
            // both DeserializeCustomType and the creator picked by GetCreator. So the decoded
            // value and the operation's T come from the same definition.
            var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(typeDefinitionId);
            var fieldId = dataStream.DeserializeInstanceFieldId();
            var newValue = dataStream.DeserializeCustomType(typeDefinition.ValueType);
            return GetCreator(typeDefinition.ValueType).CreateOperation(fieldId, newValue);
        }

        protected override void SerializeOperation(SetInstanceValueOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));

            var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(operation.ValueType);
            dataStream.SerializeTypeDefinitionId(typeDefinition.TypeDefinitionId);
            dataStream.SerializeInstanceFieldId(operation.FieldId);
            dataStream.SerializeCustomType(operation.ValueType, operation.NewValue);
        }

        private ISetInstanceValueOperationCreator GetCreator(Type operationValueType)
        {
            return _creators.GetOrAdd(operationValueType, operationType =>
            {
                // MakeGenericType closes SetInstanceValueOperationCreator<> over the value type,
                // and Activator.CreateInstance calls its parameterless constructor. The result is
                // kept in _creators, so the reflection runs once per type except when threads
                // race.
                var creator = (ISetInstanceValueOperationCreator)Activator.CreateInstance(
                    typeof(SetInstanceValueOperationCreator<>).MakeGenericType(operationType));
                ThrowIf.Variable.IsNull(creator, nameof(creator));
                return creator;
            });
        }
    }
}
