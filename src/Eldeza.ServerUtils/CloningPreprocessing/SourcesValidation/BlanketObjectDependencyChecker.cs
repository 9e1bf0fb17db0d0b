/*
 * Decides whether a predefined family that is a blanket object may be cloned; families of any
 * other type pass. A blanket family passes only when three things hold. The source and destination
 * views must be the same. The product instance at the top of its hidden object's id must be
 * readable through the connection, and the checker must accept that instance for cloning. Finally,
 * the family must not be one created by template.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class BlanketObjectDependencyChecker : IFamilyCloningValidator
{
    public bool CanCloneFamily(IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext,
        IReadOnlyPredefinedFamily newFamily, IRepositoryReadAccess connection,
        ICloneableObjectChecker cloneableObjectChecker, out string? errorDescription)
    {
        ThrowIf.Argument.IsNull(viewCloningContext);
        ThrowIf.Argument.IsNull(newFamily);
        ThrowIf.Argument.IsNull(connection);
        ThrowIf.Argument.IsNull(cloneableObjectChecker);

        errorDescription = null;

        // Families whose type is not assignable to IBlanketObject are accepted without any view or
        // instance checks.
        if (!newFamily.FamilyDescription.FamilyType.IsAssignableTo(typeof(IBlanketObject)))
            return true;

        switch (viewCloningContext.ViewsStatus)
        {
            case ViewsCloningContextStatus.ViewsAreNotAvailable:
                errorDescription = Strings.ViewInfoIsNotAvailable(newFamily.FamilyDescription.Name);
                return false;
            case ViewsCloningContextStatus.ViewsAreNotSame:
                errorDescription = Strings.ViewFamilyCannotBeClonedToAnotherView(newFamily.FamilyDescription.Name);
                return false;
            case ViewsCloningContextStatus.ViewsAreSame:
                var blanketObject = newFamily.As<IBlanketObject>();
                // The bound instance is looked up by the top instance id of the blanket object's
                // hidden object; if the lookup fails, the family is rejected.
                if (!connection.TryGetProductInstance(blanketObject.HiddenObjectId.GetTopInstanceId(),
                        out var productInstance))
                {
                    errorDescription = Strings.BoundInstanceIsNotAvailable(newFamily.FamilyDescription.Name);
                    return false;
                }

                if (!cloneableObjectChecker.CanBeCloned(productInstance))
                {
                    errorDescription = Strings.BoundInstanceIsNotCloned(newFamily.FamilyDescription.Name);
                    return false;
                }

                // A family by template is rejected with errorDescription still null, so the
                // wrapping validator reports no message for this case.
                return !FamilyByTemplateIdProvider.IsFamilyByTemplate(newFamily.Id);
            default:
                // Reached only for a ViewsStatus value outside the three handled cases.
                throw new ArgumentOutOfRangeException(nameof(viewCloningContext), "Unexpected result returned from ViewsStatus");
        }
    }
}
