/*
 * Wraps one CustomFamilyDescriptionOperationsDataProvider so that concurrent callers can request
 * operation data for six operation types. Every GetData overload takes the same private lock, then
 * passes operation and readAccess unchanged to the inner provider and returns its result as is. As
 * a result, at most one of these calls runs on a given wrapper at a time, whichever overload is
 * used. HandledDataTypes is passed through without locking.
 */
namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc
{
[Interceptors.CallLoggerProxy]
internal sealed class ConcurrentCustomFamilyDescriptionOperationsDataProvider : IConcurrentDataProviderForOperationsOnSpecificDataType,
                                                                                IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Core.Operations.NewModelOperation, Operations.NewModelOperationData>,
                                                                                IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Core.Operations.SetRootObjectInModelOperation, Operations.SetRootObjectInModelOperationData>,
                                                                                IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Core.Operations.NewInstanceOperation, Operations.NewInstanceOperationData>,
                                                                                IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Core.Operations.SetValueOperation, Operations.SetValueOperationData>,
                                                                                IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Core.Operations.AddReferenceIdToCollectionOperation, Operations.AddReferenceIdToCollectionOperationData>,
                                                                                IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Core.Operations.RemoveReferenceIdFromCollectionOperation, Operations.RemoveReferenceIdFromCollectionOperationData>
{
  // The wrapper keeps a reference to the inner provider for its lifetime rather than owning it
  // exclusively, so other code holding the same instance can still call it outside this lock.
  public ConcurrentCustomFamilyDescriptionOperationsDataProvider(Ops.ByDataType.CustomFamilyDesc.CustomFamilyDescriptionOperationsDataProvider dataProvider)
  {
      Guard.ThrowIf.Argument.IsNull(dataProvider, nameof(dataProvider));

    _dataProvider = dataProvider;
  }

  // Read without taking the lock; it returns whatever list the inner provider exposes.
  public IReadOnlyList<ModelsRepository.DataProvider.DataTypeId> HandledDataTypes => _dataProvider.HandledDataTypes;

  // Each overload holds the lock for the whole inner call, including any reads through readAccess,
  // so a slow read blocks callers of all six overloads on this instance. If the inner call throws,
  // the lock statement releases the monitor as the exception leaves.
  public Operations.AddReferenceIdToCollectionOperationData GetData(Core.Operations.AddReferenceIdToCollectionOperation operation, ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
  {
    lock (_gate)
    {
      return _dataProvider.GetData(operation, readAccess);
    }
  }

  public Operations.NewInstanceOperationData GetData(Core.Operations.NewInstanceOperation operation, ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
  {
    lock (_gate)
    {
      return _dataProvider.GetData(operation, readAccess);
    }
  }

  public Operations.NewModelOperationData GetData(Core.Operations.NewModelOperation operation, ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
  {
    lock (_gate)
    {
      return _dataProvider.GetData(operation, readAccess);
    }
  }

  public Operations.RemoveReferenceIdFromCollectionOperationData GetData(Core.Operations.RemoveReferenceIdFromCollectionOperation operation, ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
  {
    lock (_gate)
    {
      return _dataProvider.GetData(operation, readAccess);
    }
  }

  public Operations.SetRootObjectInModelOperationData GetData(Core.Operations.SetRootObjectInModelOperation operation, ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
  {
    lock (_gate)
    {
      return _dataProvider.GetData(operation, readAccess);
    }
  }

  public Operations.SetValueOperationData GetData(Core.Operations.SetValueOperation operation, ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
  {
    lock (_gate)
    {
      return _dataProvider.GetData(operation, readAccess);
    }
  }

  readonly Ops.ByDataType.CustomFamilyDesc.CustomFamilyDescriptionOperationsDataProvider _dataProvider;

  // Shared by all six overloads and private, so no outside code can lock on it and disturb this
  // ordering. Exclusion is per wrapper: two wrappers around the same inner provider do not block
  // each other.
  readonly object _gate = new object();
}
}
