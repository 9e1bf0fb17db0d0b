/*
 * Exposes one field-specific data provider, bound to a single reference collection field, through
 * the concurrent interfaces for adding and removing reference ids. Both GetData overloads take the
 * same private lock before passing the call to the inner provider. Add and remove requests on one
 * wrapper therefore never run at the same time.
 */
namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc
{
[Interceptors.CallLoggerProxy]
internal sealed class ConcurrentCustomPropertiesCollectionOperationDataProvider : IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificReferenceCollectionField,
                                                                                  ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Core.Operations.AddReferenceIdToCollectionOperation, Operations.AddReferenceIdToCollectionOperationData, ModelsRepository.DataProvider.DataReferenceCollectionFieldId>,
                                                                                  ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Core.Operations.RemoveReferenceIdFromCollectionOperation, Operations.RemoveReferenceIdFromCollectionOperationData, ModelsRepository.DataProvider.DataReferenceCollectionFieldId>
{
  public ConcurrentCustomPropertiesCollectionOperationDataProvider(Ops.ByFieldType.ByFamilyKind.ExtensibleFamilyDescription.DataProvider dataProvider)
  {
      Guard.ThrowIf.Argument.IsNull(dataProvider, nameof(dataProvider));

    _dataProvider = dataProvider;
  }

  /// <summary>
  /// Not locked; the field id comes straight from the inner provider.
  /// </summary>
  public ModelsRepository.DataProvider.DataReferenceCollectionFieldId FieldId => _dataProvider.FieldId;

  public Operations.AddReferenceIdToCollectionOperationData GetData(Core.Operations.AddReferenceIdToCollectionOperation operation, ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
  {
    lock (_gate)
    {
      return _dataProvider.GetData(operation, readAccess);
    }
  }

  /// <summary>
  /// Shares _gate with the add overload, so a removal waits until any add already in progress on
  /// this instance finishes.
  /// </summary>
  public Operations.RemoveReferenceIdFromCollectionOperationData GetData(Core.Operations.RemoveReferenceIdFromCollectionOperation operation, ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
  {
    lock (_gate)
    {
      return _dataProvider.GetData(operation, readAccess);
    }
  }

  readonly Ops.ByFieldType.ByFamilyKind.ExtensibleFamilyDescription.DataProvider _dataProvider;

  /// <summary>
  /// Private per-instance lock; it only orders calls that go through this wrapper.
  /// </summary>
  readonly object _gate = new object();
}
}
