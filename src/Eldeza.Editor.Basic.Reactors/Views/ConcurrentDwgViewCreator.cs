/*
 * Creates a product-space DWG view on a product and attaches its predefined families, copying each
 * one from a source view where possible. Both public entry points check their arguments and call
 * the private CreateView. The plain entry point passes no cloner, so every family is added new.
 * The cloning entry point passes a SourceViewFamilyCloner built from the shared ICloner. For each
 * family, CloneFamilyIfPossibleOrCreateNewOne first tries that cloner and otherwise adds a fresh
 * family. Which families are attached depends on the product's own predefined families and on
 * ShowProjection.
 */
using System.Linq.Expressions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.Views;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgViewCreator : IConcurrentDwgViewCreator
{
    private readonly ICloner _cloner;

    public ConcurrentDwgViewCreator(ICloner cloner)
    {
        Guard.ThrowIf.Argument.IsNull(cloner);

        _cloner = cloner;
    }

    /// <summary>
    /// Without a source view, every family the view receives is newly added rather than cloned.
    /// </summary>
    public IProductSpaceDwgView CreateView(IProduct product, ProductDwgViewCreationData creationData)
    {
        Guard.ThrowIf.Argument.IsNull(creationData);
        Guard.ThrowIf.Argument.IsNull(product);

        return CreateView(product, creationData, null);
    }

    /// <summary>
    /// A family found on sourceView is cloned into the product through cloningAccess; a family the
    /// source lacks is added new, so a partly matching source view still yields a complete view.
    /// </summary>
    public IProductSpaceDwgView CreateViewCloningFamiliesIfPossible(
        IProduct product,
        ProductDwgViewCreationData creationData,
        IReadOnlyProductSpaceDwgView sourceView,
        ICloningRepositoryAccess cloningAccess)
    {
        Guard.ThrowIf.Argument.IsNull(cloningAccess);
        Guard.ThrowIf.Argument.IsNull(sourceView);
        Guard.ThrowIf.Argument.IsNull(creationData);
        Guard.ThrowIf.Argument.IsNull(product);

        var cloneFamilyHelper = new SourceViewFamilyCloner(_cloner, cloningAccess, sourceView, product);

        return CreateView(product, creationData, cloneFamilyHelper);
    }

    private static IProductSpaceDwgView CreateView(
        IProduct product,
        ProductDwgViewCreationData creationData,
        SourceViewFamilyCloner? sourceViewFamilyCloner)
    {
        var view = product.NewView<IProductSpaceDwgView>();
        // The file name is built from the new view's Id, so it can only be computed after NewView
        // has created the view.
        var dwgFileName = DwgViewHelper.CreateDwgFileName(view.Id, creationData.ShowProjection);

        // The properties are set after cloning as well, so a cloned family still ends up with this
        // view's file name, projection flag and name rather than the source view's values.
        CloneFamilyIfPossibleOrCreateNewOne<IDwgViewParameters>(view, sourceViewFamilyCloner)
            .EditableFacade()
            .SetProperty(p => p.DwgFileName, dwgFileName);
        CloneFamilyIfPossibleOrCreateNewOne<ISpaceDwgViewParameters>(view, sourceViewFamilyCloner)
            .EditableFacade()
            .SetProperty(p => p.ShowProjection, creationData.ShowProjection);
        CloneFamilyIfPossibleOrCreateNewOne<IViewPath>(view, sourceViewFamilyCloner)
            .EditableFacade().SetProperty(f => f.ViewName, creationData.ViewName);

        // Non-model products stop here with only the three families above.
        if (product.ContainsPredefinedFamilies<INonModelProduct>())
        {
            return view;
        }

        CloneFamilyIfPossibleOrCreateNewOne<IProductViewFilters>(view, sourceViewFamilyCloner);

        // The construction selection families are attached only to products that carry no
        // IConstruction predefined families.
        if (!product.ContainsPredefinedFamilies<IConstruction>())
        {
            CloneFamilyIfPossibleOrCreateNewOne<IViewCurrentConstruction>(view, sourceViewFamilyCloner);
            CloneFamilyIfPossibleOrCreateNewOne<IVisibleConstructionsSelection>(view, sourceViewFamilyCloner);
        }

        CloneFamilyIfPossibleOrCreateNewOne<ICurrentSystemSelection>(view, sourceViewFamilyCloner);
        CloneFamilyIfPossibleOrCreateNewOne<IVisibleSystemsSelection>(view, sourceViewFamilyCloner);
        CloneFamilyIfPossibleOrCreateNewOne<IHighlightedSystems>(view, sourceViewFamilyCloner);

        // Projection views also get the template and isometric parameters; the matrix comes from
        // creationData, and HideAuxiliaryGraphics is forced to false even when the family was
        // cloned.
        if (creationData.ShowProjection)
        {
            CloneFamilyIfPossibleOrCreateNewOne<ModelsRepository.BasicData.DwgViewTemplate.ICurrentDwgViewTemplate>(view, sourceViewFamilyCloner);
            CloneFamilyIfPossibleOrCreateNewOne<IIsometricDwgViewParameters>(view, sourceViewFamilyCloner)
                .EditableFacade()
                .SetProperty(p => p.ProjectionTransformationMatrix, creationData.ProjectionTransformationMatrix)
                .SetProperty(p => p.HideAuxiliaryGraphics, false);
        }

        return view;
    }

    /// <summary>
    /// Returns the cloned family when a cloner is given and it succeeds; otherwise it adds a new
    /// family through the view's IProductView interface.
    /// </summary>
    private static ViewPredefinedFamily<TFamily> CloneFamilyIfPossibleOrCreateNewOne<TFamily>(
        IProductSpaceDwgView view,
        SourceViewFamilyCloner? sourceViewFamilyCloner)
        where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        if (sourceViewFamilyCloner is not null)
        {
            if (sourceViewFamilyCloner.Value.TryCloneFamily<TFamily>(view, out var family))
            {
                return family;
            }
        }

        return ((IProductView)view).AddPredefinedFamilyOrThrow<TFamily>();
    }

    /// <summary>
    /// Passed around as a nullable struct, so null means no cloning and the value is reached
    /// through .Value; it holds the cloner, the repository access, the source view and the target
    /// product.
    /// </summary>
    private readonly struct SourceViewFamilyCloner
    {
        private readonly ICloner _cloner;
        private readonly ICloningRepositoryAccess _repositoryAccess;
        private readonly IReadOnlyProductSpaceDwgView _sourceView;
        private readonly IProduct _destinationProduct;

        public SourceViewFamilyCloner(
            ICloner cloner,
            ICloningRepositoryAccess repositoryAccess,
            IReadOnlyProductSpaceDwgView sourceView,
            IProduct destinationProduct)
        {
            Guard.ThrowIf.Argument.IsNull(destinationProduct);
            Guard.ThrowIf.Argument.IsNull(sourceView);
            Guard.ThrowIf.Argument.IsNull(repositoryAccess);
            Guard.ThrowIf.Argument.IsNull(cloner);

            _cloner = cloner;
            _repositoryAccess = repositoryAccess;
            _sourceView = sourceView;
            _destinationProduct = destinationProduct;
        }

        /// <summary>
        /// Returns false when the source view has no family of this type or the cloner produces no
        /// clone for it, and the caller then adds a new family; a clone that cannot be added to the
        /// view fails an invariant instead of returning false.
        /// </summary>
        public bool TryCloneFamily<TFamily>(
            IProductSpaceDwgView destinationView,
            out ViewPredefinedFamily<TFamily> family)
            where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(destinationView);

            // The out value must be assigned before the early false returns.
            family = default;
            if (!_sourceView.TryGetPredefinedFamily<TFamily>(out var sourceFamily))
            {
                return false;
            }

            // Clones a one-element list holding only the source family into the destination
            // product; the result is then asked for the clone of that same source object.
            var cloner = _cloner.CloneToModel<IReadOnlyPredefinedFamily>(
                _repositoryAccess,
                _destinationProduct,
                Prisarix.Collections.WriteProtected.Constant.List.ConstantList.Create(sourceFamily.AsRepositoryObject()));
            if (!cloner.TryGetClone(sourceFamily.AsRepositoryObject(), out IPredefinedFamily? clone))
            {
                return false;
            }

            Guard.ThrowIf.Invariant.Failed(destinationView.TryAddClonedFamily(clone), "Cannot add cloned family to view");

            family = new ViewPredefinedFamily<TFamily>(clone);
            return true;
        }
    }
}
