/*
 * Serializes an operation that maps a dictionary key, whose type is chosen at run time, to a
 * referenced object id. The writer emits the type definition id for KeyType, then the owner id,
 * field id, referenced id and finally the key. The reader follows the same order, resolving the
 * definition first so it can decode the key. It then passes everything to a creator, cached per
 * key type, that casts the key to T.
 */
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Collaboration.Serialization.Protocol;
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Collections.Concurrent;
using Eldeza.DataStream;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Core;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Turns the object key from the stream into SetReferenceIdToDictionaryOperation&lt;T&gt;. The
    /// cast throws InvalidCastException when the key cannot be cast to T.
    /// </summary>
    internal sealed class SetReferenceIdToDictionaryOperationCreator<T> : ISetReferenceIdToDictionaryOperationCreator
    {
        public SetReferenceIdToDictionaryOperation CreateOperation(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, object key, RepositoryObjectId referencedId)
        {
            ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            return new SetReferenceIdToDictionaryOperation<T>(objectId, fieldId, (T)key, referencedId);
        }
    }

    [AtomicOperationSerializer]
    internal sealed class SetReferenceIdToDictionaryOperationSerializer : AtomicOperationSerializer<SetReferenceIdToDictionaryOperation>
    {
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        /// <summary>
        /// Creators are keyed by the type taken from the schema, so the cache gains one entry per
        /// distinct key type and is shared across concurrent calls.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ISetReferenceIdToDictionaryOperationCreator> _creators = new();

        public SetReferenceIdToDictionaryOperationSerializer(IConcurrentTypeDefinitionSchema typeDefinitionSchema) : base((byte)Protocol.OperationId.SetReferenceIdToDictionary)
        {
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            _typeDefinitionSchema = typeDefinitionSchema;
        }

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            var typeDefinitionId = dataStream.DeserializeTypeDefinitionId();
            var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(typeDefinitionId);
            var objectId = dataStream.DeserializeRepositoryObjectId();
            var fieldId = dataStream.DeserializeDataReferenceDictionaryFieldId();
            // The referenced id is read before the key because SerializeOperation writes it before
            // the key. Swapping the two would decode the id's bytes as a key.
            var referencedId = dataStream.DeserializeRepositoryObjectId();
            var key = dataStream.DeserializeCustomType(typeDefinition.ValueType);
            return GetCreator(typeDefinition.ValueType).CreateOperation(objectId, fieldId, key, referencedId);
        }

        protected override void SerializeOperation(SetReferenceIdToDictionaryOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));

            // Looking the definition up by KeyType is what lets the reader recover the key's type.
            // On read, the definition's ValueType must match the key type for the creator's cast
            // to succeed.
            var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(operation.KeyType);
            dataStream.SerializeTypeDefinitionId(typeDefinition.TypeDefinitionId);
            dataStream.SerializeRepositoryObjectId(operation.DictionaryOwnerId);
            dataStream.SerializeDataFieldId(operation.FieldId);
            dataStream.SerializeRepositoryObjectId(operation.ReferencedId);
            dataStream.SerializeCustomType(operation.KeyType, operation.Key);
        }

        private ISetReferenceIdToDictionaryOperationCreator GetCreator(Type operationValueType)
        {
            // Under a race on a new type, the factory may run twice, but only one stateless
            // creator is stored.
            return _creators.GetOrAdd(operationValueType, operationType =>
            {
                var creator = (ISetReferenceIdToDictionaryOperationCreator)Activator.CreateInstance(
                    typeof(SetReferenceIdToDictionaryOperationCreator<>).MakeGenericType(operationType));
                ThrowIf.Variable.IsNull(creator, nameof(creator));
                return creator;
            });
        }
    }
}
