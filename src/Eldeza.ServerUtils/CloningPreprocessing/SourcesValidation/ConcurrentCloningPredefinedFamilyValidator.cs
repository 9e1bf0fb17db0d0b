/*
 * Validates predefined families as clone sources by running every family cloning validator in list
 * order and stopping at the first one that rejects. The rejection message is wrapped in a general
 * cloning-failed text. If the rejecting validator gave no message, errorDescription stays null. An
 * empty validator list accepts every family.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCloningPredefinedFamilyValidator : IConcurrentCloneSourceValidator
{
    private readonly IReadOnlyList<IFamilyCloningValidator> _familyCloningValidators;

    public ConcurrentCloningPredefinedFamilyValidator(IConcurrentRepositoryDataSchema dataSchema,
        IReadOnlyList<IFamilyCloningValidator> familyCloningValidators)
    {
        ThrowIf.Argument.IsNull(dataSchema);
        ThrowIf.Argument.IsNull(familyCloningValidators);

        // The data type id of predefined families, which the preprocessor uses as this validator's
        // key.
        SourceDataTypeId = dataSchema.GetPredefinedFamilyData().DataTypeId;
        _familyCloningValidators = familyCloningValidators;
    }

    public DataTypeId SourceDataTypeId { get; }

    public bool CanClone(IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext,
        IReadOnlyRepositoryObject cloneSource, IRepositoryReadAccess connection,
        ICloneableObjectChecker cloneableObjectChecker, out string? errorDescription)
    {
        ThrowIf.Argument.IsNull(viewCloningContext);
        ThrowIf.Argument.IsNull(destinationProduct);
        ThrowIf.Argument.IsNull(cloneSource);
        ThrowIf.Argument.IsNull(connection);
        ThrowIf.Argument.IsNull(cloneableObjectChecker);

        // A direct cast: sources of any other type make it throw InvalidCastException.
        var family = (IReadOnlyPredefinedFamily)cloneSource;
        foreach (var validator in _familyCloningValidators)
        {
            if (validator.CanCloneFamily(destinationProduct, viewCloningContext, family, connection,
                    cloneableObjectChecker, out var innerErrorDescription))
                continue;

            // A rejection without a message, such as a blanket family created by template, yields
            // false with a null description.
            errorDescription = innerErrorDescription is not null
                ? Resources.Strings.CloningFailed(innerErrorDescription)
                : null;
            return false;
        }

        errorDescription = null;
        return true;
    }
}
