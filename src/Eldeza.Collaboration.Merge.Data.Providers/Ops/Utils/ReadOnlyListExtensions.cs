/*
 * Picks, from a list of per-field data providers, the one registered for the field an operation
 * touches, and returns that provider's operation data. Four public overloads differ only in which
 * field id they read from the operation: CollectionFieldId when adding or removing a collection
 * reference, and FieldId when setting a value or a reference id. Each of them funnels into one
 * private generic scan, which compares each provider's FieldId with that id and throws when none
 * matches.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;

internal static class ReadOnlyListExtensions
{
    /// <summary>
    /// The type parameter is a provider kind bound to the add-to-collection operation and to
    /// DataReferenceCollectionFieldId, so the compiler rejects a list of providers for another
    /// operation or field kind.
    /// </summary>
    public static AddReferenceIdToCollectionOperationData
            GetData<TDataProviderForSpecificOperationOnSpecificDataField>
                    ( this IReadOnlyList<TDataProviderForSpecificOperationOnSpecificDataField> dataProviders,
                      AddReferenceIdToCollectionOperation operation,
                      IMergeRepositoryReadAccess readAccess )
            where TDataProviderForSpecificOperationOnSpecificDataField : IConcurrentDataProviderForSpecificOperationOnSpecificDataField<AddReferenceIdToCollectionOperation,
                                                                                                                                         AddReferenceIdToCollectionOperationData,
                                                                                                                                         DataReferenceCollectionFieldId>
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);
        Guard.ThrowIf.Argument.IsNull(dataProviders);

        // The explicit type arguments select the private generic overload. The key is the
        // operation's CollectionFieldId, not the CollectionOwnerId that the by-operation-type
        // provider uses to find the data type.
        return dataProviders.GetData<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData,
                                     DataReferenceCollectionFieldId, TDataProviderForSpecificOperationOnSpecificDataField>
                ( operation, operation.CollectionFieldId, readAccess );
    }

    /// <summary>
    /// Follows the same pattern as the add overload, for removal from a reference collection.
    /// </summary>
    public static RemoveReferenceIdFromCollectionOperationData
            GetData<TDataProviderForSpecificOperationOnSpecificDataField>
                    ( this IReadOnlyList<TDataProviderForSpecificOperationOnSpecificDataField> dataProviders,
                      RemoveReferenceIdFromCollectionOperation operation,
                      IMergeRepositoryReadAccess readAccess )
            where TDataProviderForSpecificOperationOnSpecificDataField : IConcurrentDataProviderForSpecificOperationOnSpecificDataField<RemoveReferenceIdFromCollectionOperation,
                                                                                                                                         RemoveReferenceIdFromCollectionOperationData,
                                                                                                                                         DataReferenceCollectionFieldId>
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);
        Guard.ThrowIf.Argument.IsNull(dataProviders);

        // Keyed by CollectionFieldId, like the add overload, so both pick their provider by the
        // collection field itself.
        return dataProviders.GetData<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData,
                                     DataReferenceCollectionFieldId, TDataProviderForSpecificOperationOnSpecificDataField>
                ( operation, operation.CollectionFieldId, readAccess );
    }

    /// <summary>
    /// Set-value providers are keyed by a DataValueFieldId, taken from operation.FieldId.
    /// </summary>
    public static SetValueOperationData
            GetData<TDataProviderForSpecificOperationOnSpecificDataField>
                    ( this IReadOnlyList<TDataProviderForSpecificOperationOnSpecificDataField> dataProviders,
                      SetValueOperation operation,
                      IMergeRepositoryReadAccess readAccess )
            where TDataProviderForSpecificOperationOnSpecificDataField : IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation,
                                                                                                                                         SetValueOperationData,
                                                                                                                                         DataValueFieldId>
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);
        Guard.ThrowIf.Argument.IsNull(dataProviders);

        return dataProviders.GetData<SetValueOperation, SetValueOperationData,
                                     DataValueFieldId, TDataProviderForSpecificOperationOnSpecificDataField>
                ( operation, operation.FieldId, readAccess );
    }

    /// <summary>
    /// Set-reference providers are keyed by a DataReferenceFieldId, again taken from
    /// operation.FieldId.
    /// </summary>
    public static SetReferenceIdOperationData
            GetData<TDataProviderForSpecificOperationOnSpecificDataField>
                    ( this IReadOnlyList<TDataProviderForSpecificOperationOnSpecificDataField> dataProviders,
                      SetReferenceIdOperation operation,
                      IMergeRepositoryReadAccess readAccess )
            where TDataProviderForSpecificOperationOnSpecificDataField : IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetReferenceIdOperation,
                                                                                                                                         SetReferenceIdOperationData,
                                                                                                                                         DataReferenceFieldId>
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);
        Guard.ThrowIf.Argument.IsNull(dataProviders);

        return dataProviders.GetData<SetReferenceIdOperation, SetReferenceIdOperationData,
                                     DataReferenceFieldId, TDataProviderForSpecificOperationOnSpecificDataField>
                ( operation, operation.FieldId, readAccess );
    }

    /// <summary>
    /// Holds the linear search shared by all four overloads. Its arguments are not checked again
    /// here, because each public caller has already guarded them. The constraints tie the provider,
    /// operation, data and field-id types together, so the provider's GetData returns exactly
    /// TOperationData.
    /// </summary>
    private static TOperationData GetData<TOperation, TOperationData, TFieldId,
                                          TDataProviderForSpecificOperationOnSpecificDataField>
        ( this IReadOnlyList<TDataProviderForSpecificOperationOnSpecificDataField> dataProviders,
          TOperation operation,
          TFieldId dataFieldId,
          IMergeRepositoryReadAccess readAccess )
            where TOperation : Operation
            where TOperationData : IOperationData<TOperation>
            where TFieldId : DataFieldId, IEquatable<TFieldId>
            where TDataProviderForSpecificOperationOnSpecificDataField : IConcurrentDataProviderForSpecificOperationOnSpecificDataField<TOperation,
                                                                                                                                         TOperationData,
                                                                                                                                         TFieldId>
    {
        // Providers are tried in list order, and the first match wins; a later provider with the
        // same FieldId is never reached. For example, with providers for fields A, B and B and an
        // operation on B, A is skipped and the first B provider answers.
        foreach ( var dataProvider in dataProviders.ToReadOnly() )
        {
            // Equality is decided by the field id's Equals, and a match ends the search at once.
            if ( dataProvider.FieldId.Equals( dataFieldId ) )
            {
                // The matched provider builds the operation data itself, and its result is
                // returned as is.
                return dataProvider.GetData( operation, readAccess );
            }
        }

        // Reached when the list is empty or when no provider's FieldId equals the id; the message
        // names the operation type and the field id.
        throw new InvalidOperationException( $"No data provider for operation of type {typeof(TOperation)} on data field {dataFieldId}" );
    }
}
