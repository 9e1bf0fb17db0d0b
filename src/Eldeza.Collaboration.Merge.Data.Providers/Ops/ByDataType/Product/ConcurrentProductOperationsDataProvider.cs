/*
 * Answers merge data requests for the product data type across six operation kinds. Value sets and
 * collection add or remove requests are handed to injected lists of field-specific providers.
 * New-model, root-object and new-instance requests load the product directly through the product
 * data provider, using the model id carried by the operation. The handled data type is looked up
 * once from the schema at construction and exposed through HandledDataTypes. Every GetData
 * overload rejects a null readAccess or operation before doing any work.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentProductOperationsDataProvider
    : IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewModelOperation, NewModelOperationData>,
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetRootObjectInModelOperation, SetRootObjectInModelOperationData>,
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>,
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>,
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData>,
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData>
{
    /// <summary>
    /// Providers for individual product value fields; the SetValue overload delegates to this list
    /// as a whole rather than to one member.
    /// </summary>
    private readonly IReadOnlyList<IConcurrentDataProviderForOperationOnProductSpecificValueField> _valueOperationDataProviders;
    /// <summary>
    /// Providers for individual product reference-collection fields, each reporting its own
    /// FieldId, such as the Views and ProductInstances providers; both collection overloads
    /// delegate to this list.
    /// </summary>
    private readonly IReadOnlyList<IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField> _referenceCollectionOperationDataProviders;
    private readonly IConcurrentProductDataProvider _productDataProvider;

    public ConcurrentProductOperationsDataProvider(IConcurrentRepositoryDataSchema dataSchema,
        IReadOnlyList<IConcurrentDataProviderForOperationOnProductSpecificValueField> valueOperationDataProviders,
        IReadOnlyList<IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField> referenceCollectionOperationDataProviders,
        IConcurrentProductDataProvider productDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
        Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
        Guard.ThrowIf.Argument.IsNull(valueOperationDataProviders, nameof(valueOperationDataProviders));
        Guard.ThrowIf.Argument.IsNull(referenceCollectionOperationDataProviders, nameof(referenceCollectionOperationDataProviders));
        // The schema entry registered for IProduct supplies the only data type id this provider
        // reports.
        var productDataType = dataSchema.GetData(typeof(IProduct)).DataTypeId;
        HandledDataTypes = new[] { productDataType };
        _valueOperationDataProviders = valueOperationDataProviders;
        _referenceCollectionOperationDataProviders = referenceCollectionOperationDataProviders;
        _productDataProvider = productDataProvider;
    }

    /// <summary>
    /// A one-element array holding the product data type id resolved in the constructor.
    /// </summary>
    public IReadOnlyList<DataTypeId> HandledDataTypes { get; }

    public RemoveReferenceIdFromCollectionOperationData GetData(RemoveReferenceIdFromCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        // Delegation goes through a GetData extension over the whole provider list, imported from
        // the Ops.Utils namespace; choosing among the providers happens inside it.
        return _referenceCollectionOperationDataProviders.GetData(operation, readAccess);
    }

    public AddReferenceIdToCollectionOperationData GetData(AddReferenceIdToCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        return _referenceCollectionOperationDataProviders.GetData(operation, readAccess);
    }

    public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        // Same list-level delegation as the collection overloads, but over the value-field
        // providers.
        return _valueOperationDataProviders.GetData(operation, readAccess);
    }

    public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        // For a new instance, the owning product is found from the ModelId part of the new
        // object's RepositoryObjectId.
        var productId = operation.RepositoryObjectId.ModelId;
        var product = _productDataProvider.GetData(productId, readAccess.RepositoryAccess);
        // The same product data object is passed as both product arguments of the result.
        return new NewInstanceOperationData(operation, product, product);
    }

    public SetRootObjectInModelOperationData GetData(SetRootObjectInModelOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        // The product is identified by the root object's ModelId rather than by an id held
        // directly on the operation.
        var productId = operation.RootObject.ModelId;
        var product = _productDataProvider.GetData(productId, readAccess.RepositoryAccess);
        return new SetRootObjectInModelOperationData(operation, product);
    }

    public NewModelOperationData GetData(NewModelOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        // A new model operation carries the product's model id directly, so no owner lookup is
        // needed.
        var productId = operation.ModelId;
        var product = _productDataProvider.GetData(productId, readAccess.RepositoryAccess);
        return new NewModelOperationData(operation, product);
    }
}
