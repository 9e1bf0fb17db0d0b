/*
 * Serializes an operation that removes a key from a reference dictionary field, where the key's
 * type is only known at run time. The writer looks up the type definition for KeyType and writes
 * its id, then the owner id, the field id and the key. The reader resolves that id through the
 * schema and uses the definition's ValueType for two things: decoding the key, and choosing a
 * generic creator that casts the decoded object into the typed operation. Creators are built by
 * reflection and cached per key type.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.Collaboration.Serialization.Protocol;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using System;
using System.Collections.Concurrent;
using Eldeza.Collaboration.Core;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Bridges from an object key to RemoveReferenceIdFromDictionaryOperation&lt;T&gt;. The cast
    /// (T)key throws InvalidCastException if the decoded key cannot be cast to T; for a value type
    /// T, the boxed key must be exactly T.
    /// </summary>
    internal sealed class RemoveReferenceIdFromDictionaryOperationCreator<T> : IRemoveReferenceIdFromDictionaryOperationCreator
    {
        public RemoveReferenceIdFromDictionaryOperation CreateOperation(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, object key)
        {
            ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            ThrowIf.Argument.IsNull(key, nameof(key));
            return new RemoveReferenceIdFromDictionaryOperation<T>(objectId, fieldId, (T)key);
        }
    }

    [AtomicOperationSerializer]
    internal sealed class RemoveReferenceIdFromDictionaryOperationSerializer : AtomicOperationSerializer<RemoveReferenceIdFromDictionaryOperation>
    {
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        /// <summary>
        /// Holds one creator per key type and is shared by concurrent callers. Entries are only
        /// ever added.
        /// </summary>
        private readonly ConcurrentDictionary<Type, IRemoveReferenceIdFromDictionaryOperationCreator> _creators = new();

        public RemoveReferenceIdFromDictionaryOperationSerializer(IConcurrentTypeDefinitionSchema typeDefinitionSchema) : base((byte)Protocol.OperationId.RemoveReferenceIdFromDictionary)
        {
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            _typeDefinitionSchema = typeDefinitionSchema;
        }

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            // The type definition id must be read first, because the key cannot be decoded until
            // its type is known.
            var typeDefinitionId = dataStream.DeserializeTypeDefinitionId();
            var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(typeDefinitionId);
            var objectId = dataStream.DeserializeRepositoryObjectId();
            var fieldId = dataStream.DeserializeDataReferenceDictionaryFieldId();
            var key = dataStream.DeserializeCustomType(typeDefinition.ValueType);
            return GetCreator(typeDefinition.ValueType).CreateOperation(objectId, fieldId, key);
        }

        protected override void SerializeOperation(RemoveReferenceIdFromDictionaryOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));

            var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(operation.KeyType);
            dataStream.SerializeTypeDefinitionId(typeDefinition.TypeDefinitionId);
            dataStream.SerializeRepositoryObjectId(operation.DictionaryOwnerId);
            dataStream.SerializeDataFieldId(operation.FieldId);
            dataStream.SerializeCustomType(operation.KeyType, operation.Key);
        }

        private IRemoveReferenceIdFromDictionaryOperationCreator GetCreator(Type operationValueType)
        {
            // If two threads race on a new type, GetOrAdd may run the factory more than once, but
            // only one creator is stored. The creators hold no state, so any one of them serves
            // equally well.
            return _creators.GetOrAdd(operationValueType, operationType =>
            {
                var creator = (IRemoveReferenceIdFromDictionaryOperationCreator)Activator.CreateInstance(
                    typeof(RemoveReferenceIdFromDictionaryOperationCreator<>).MakeGenericType(operationType));
                ThrowIf.Variable.IsNull(creator, nameof(creator));
                return creator;
            });
        }
    }
}
