/*
 * Turns raw merge operations into operation-data records by attaching the schema or repository
 * details each one needs. The set-value form builds value-field data from the type definition
 * schema and pairs it with object data supplied by the caller. The instance-field forms ask an
 * IConcurrentInstanceFieldDataProvider for field or value data by the operation's FieldId. Every
 * method guards all of its arguments before doing any lookup.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.InstanceField;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;

internal static class OperationsExtensions
{
    /// <summary>
    /// Works in three steps: it resolves the TypeDefinitionId of operation.ValueType in the schema,
    /// builds ValueFieldData from the field id, the value type and that id, then wraps the result
    /// with operation.NewValue as ObjectValueData. objectData is passed through unchanged.
    /// </summary>
    public static SetValueOperationData GetData( this SetValueOperation operation, IRepositoryObjectData objectData,
                                                 IConcurrentTypeDefinitionSchema typeDefinitionSchema )
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(objectData);
        Guard.ThrowIf.Argument.IsNull(operation);

        var valueTypeDefinitionId = typeDefinitionSchema.GetTypeDefinition( operation.ValueType ).TypeDefinitionId;
        var valueFieldData        =
                new ValueFieldData( operation.FieldId, operation.ValueType, valueTypeDefinitionId );
        var objectValueData = new ObjectValueData( valueFieldData, operation.NewValue );

        return new SetValueOperationData( operation, objectData, objectValueData );
    }

    /// <summary>
    /// Fetches field data, not value data, for operation.FieldId and pairs it with the operation.
    /// </summary>
    public static SetInstanceValueOpenedOperationData GetData( this SetInstanceValueOpenedOperation operation,
                                                               IConcurrentInstanceFieldDataProvider
                                                                       instanceFieldDataProvider,
                                                               IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(instanceFieldDataProvider);
        Guard.ThrowIf.Argument.IsNull(operation);

        var instanceFieldData =
                instanceFieldDataProvider.GetInstanceFieldData( operation.FieldId, readAccess );

        return new SetInstanceValueOpenedOperationData( operation, instanceFieldData );
    }

    public static SetInstanceValueOperationData GetData( this SetInstanceValueOperation operation,
                                                         IConcurrentInstanceFieldDataProvider
                                                                 instanceFieldDataProvider,
                                                         IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(instanceFieldDataProvider);
        Guard.ThrowIf.Argument.IsNull(operation);

        // The raw new value is paired with its declared ValueType, so the provider receives a
        // typed value.
        var newValue = new TypedObject( operation.NewValue, operation.ValueType );

        // Unlike the opened and clear forms, this asks for value data, which takes the new value
        // as well as the field id and read access.
        var instanceValueData
                = instanceFieldDataProvider.GetInstanceValueData( operation.FieldId, readAccess, newValue );

        return new SetInstanceValueOperationData( operation, instanceValueData );
    }

    public static ClearInstanceValueOperationData GetData( this ClearInstanceValueOperation operation,
                                                           IConcurrentInstanceFieldDataProvider
                                                                   instanceFieldDataProvider,
                                                           IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(instanceFieldDataProvider);
        Guard.ThrowIf.Argument.IsNull(operation);

        // Clearing needs only the field's data, so it uses the same GetInstanceFieldData call as
        // the opened form.
        var instanceFieldData
                = instanceFieldDataProvider.GetInstanceFieldData( operation.FieldId, readAccess );

        return new ClearInstanceValueOperationData( operation, instanceFieldData );
    }
}
