/*
 * Validates product instances as clone sources by asking each insertion validator, in order,
 * whether the instance's product can be added to the destination product. The first rejection
 * stops the loop and returns its message wrapped in a cannot-insert text; an empty list accepts
 * every instance.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCloningProductInstanceValidator : IConcurrentCloneSourceValidator
{
    private readonly
        IReadOnlyList<IProductInsertionValidator> _insertionValidators;

    public ConcurrentCloningProductInstanceValidator(IConcurrentRepositoryDataSchema dataSchema,
        IReadOnlyList<IProductInsertionValidator> insertionValidators)
    {
        ThrowIf.Argument.IsNull(dataSchema);
        ThrowIf.Argument.IsNull(insertionValidators);

        // The data type id of product instances, which keys this validator in the preprocessor.
        SourceDataTypeId = dataSchema.GetProductInstanceData().DataTypeId;
        _insertionValidators = insertionValidators;
    }

    public DataTypeId SourceDataTypeId { get; }

    public bool CanClone(IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext,
        IReadOnlyRepositoryObject cloneSource, IRepositoryReadAccess connection,
        ICloneableObjectChecker cloneableObjectChecker, out string? errorDescription)
    {
        ThrowIf.Argument.IsNull(destinationProduct);
        ThrowIf.Argument.IsNull(cloneSource);

        // A direct cast: sources of any other type make it throw InvalidCastException.
        var productInstance = (IReadOnlyProductInstance)cloneSource;
        foreach (var insertionValidator in _insertionValidators)
        {
            // The check is made on the instance's product, not on the instance itself, against the
            // destination product.
            if (insertionValidator.CanAddProduct(destinationProduct, productInstance.Product, out var message))
                continue;

            errorDescription = Resources.Strings.CantInsertComponentInstance(message);
            return false;
        }

        errorDescription = null;
        return true;
    }
}
