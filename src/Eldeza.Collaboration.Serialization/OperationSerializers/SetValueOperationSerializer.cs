/*
 * Converts value-setting operations to a stream record and back, choosing how to encode the value
 * from the type definition schema's entry for the value's type. Serializing looks up the
 * definition for the operation's value type and writes its id before the other fields.
 * Deserializing reads that id back and resolves the definition. It then uses the definition's
 * value type both to decode the value and to pick a creator that rebuilds a typed operation from
 * an untyped value. Both directions must keep the same field order.
 */
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Collaboration.Serialization.Protocol;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Collections.Concurrent;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Wire layout after the operation id byte: value type definition id, object id, value field id, value encoded for
    /// that type. The protocol's numbers end at 11, so this operation takes the next one.
    /// </summary>
    [AtomicOperationSerializer]
    internal sealed class SetValueOperationSerializer : AtomicOperationSerializer<SetValueOperation>
    {
        private const byte SetValueOperationId = (byte)Protocol.OperationId.RemoveReferenceIdFromDictionary + 1;

        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        /// <summary>
        /// One creator per value type, built by reflection the first time that type is met and
        /// reused after that. When several threads first meet the same type at once, GetOrAdd may
        /// run the factory more than once but keeps a single entry.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ISetValueOperationCreator> _creators = new();

        public SetValueOperationSerializer(IConcurrentTypeDefinitionSchema typeDefinitionSchema) : base(SetValueOperationId)
        {
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            _typeDefinitionSchema = typeDefinitionSchema;
        }

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));

            var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(dataStream.DeserializeTypeDefinitionId());
            var objectId = dataStream.DeserializeRepositoryObjectId();
            var fieldId = dataStream.DeserializeDataValueFieldId();
            // How the value is encoded depends on the type definition read first, so the
            // definition id must come before the value in the stream.
            var newValue = dataStream.DeserializeCustomType(typeDefinition.ValueType);
            return _creators.GetOrAdd(typeDefinition.ValueType, valueType =>
                (ISetValueOperationCreator)Activator.CreateInstance(typeof(SetValueOperationCreator<>).MakeGenericType(valueType))!)
                .CreateOperation(objectId, fieldId, newValue);
        }

        protected override void SerializeOperation(SetValueOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));

            // The definition id is looked up from the operation's runtime value type, so that type
            // must be known to the schema.
            dataStream.SerializeTypeDefinitionId(_typeDefinitionSchema.GetTypeDefinition(operation.ValueType).TypeDefinitionId);
            dataStream.SerializeRepositoryObjectId(operation.ObjectId);
            dataStream.SerializeDataFieldId(operation.FieldId);
            dataStream.SerializeCustomType(operation.ValueType, operation.NewValue);
        }
    }
}
