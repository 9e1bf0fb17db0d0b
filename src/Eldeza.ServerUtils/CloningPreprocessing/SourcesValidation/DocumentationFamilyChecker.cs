/*
 * Rejects cloning documentation families, meaning types assignable to ITableReference or
 * IViewClipReference, unless the source and destination views are both present and have the same
 * id. Every other family passes with a null errorDescription.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Resources;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DocumentationFamilyChecker : IFamilyCloningValidator
{
    /// <summary>
    /// Assignability is tested against each listed interface, so types derived from them count as
    /// documentation families too.
    /// </summary>
    private readonly ConstantList<Type> _documentationFamilies =
        ConstantList.Create(typeof(ITableReference), typeof(IViewClipReference));

    public bool CanCloneFamily(IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext,
        IReadOnlyPredefinedFamily newFamily, IRepositoryReadAccess connection,
        ICloneableObjectChecker cloneableObjectChecker, out string? errorDescription)
    {
        ThrowIf.Argument.IsNull(viewCloningContext);
        ThrowIf.Argument.IsNull(newFamily);
        ThrowIf.Argument.IsNull(connection);
        ThrowIf.Argument.IsNull(cloneableObjectChecker);

        // The property pattern fails for a missing view as well as for differing views, so both
        // cases are rejected.
        if (_documentationFamilies.AsReadOnly().Any(documentationFamily =>
                newFamily.FamilyDescription.FamilyType.IsAssignableTo(documentationFamily)) &&
            viewCloningContext is not { AreViewsSameAndNotNull: true })
        {
            errorDescription = Strings.DocumentationFamilyCannotBeClonedToAnotherView(newFamily.FamilyDescription.Name);
            return false;
        }

        errorDescription = null;
        return true;
    }
}
