/*
 * Abstract base for providers that gather the data needed to set a value on one product field. The
 * constructor checks and stores a product data provider, a type definition schema and the field
 * id. GetData reads the product data for the operation's model through the given repository
 * access. It then hands that data and the schema to the operation, which builds the
 * SetValueOperationData. Subclasses differ only in the field id they pass to the constructor.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product;

internal abstract class ConcurrentDataProviderForOperationOnProductSpecificValueField :
    IConcurrentDataProviderForOperationOnProductSpecificValueField
{
    private readonly IConcurrentProductDataProvider _productDataProvider;
    private readonly ModelsRepository.DataProvider.IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

    protected ConcurrentDataProviderForOperationOnProductSpecificValueField(
        IConcurrentProductDataProvider productDataProvider,
        ModelsRepository.DataProvider.IConcurrentTypeDefinitionSchema typeDefinitionSchema,
        ModelsRepository.DataProvider.DataValueFieldId fieldId)
    {
        // Every argument is checked before any field is assigned, so a null argument throws before
        // the instance holds any state.
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
        Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));

        _productDataProvider = productDataProvider;
        _typeDefinitionSchema = typeDefinitionSchema;

        FieldId = fieldId;
    }

    /// <inheritdoc />
    public ModelsRepository.DataProvider.DataValueFieldId FieldId { get; }

    /// <inheritdoc />
    public SetValueOperationData GetData(SetValueOperation operation,
        ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

        // The product is found by the model id of the operation's target object, read through the
        // session's repository access.
        var productData = _productDataProvider.GetData(operation.ObjectId.ModelId, readAccess.RepositoryAccess);

        // The operation builds the result itself; this class only supplies the product data and
        // the schema.
        return operation.GetData(productData, _typeDefinitionSchema);
    }
}
