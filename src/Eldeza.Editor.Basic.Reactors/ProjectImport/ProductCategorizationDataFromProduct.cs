/*
 * Adapts a read-only product to the categorization description interface by querying the product's
 * families each time a member is read, with no caching. Presence members turn each predefined
 * family of the requested facade type into its id and family type. List members keep every match,
 * and single members keep the first match or null. Facade members return the first matching
 * family's facade. Three of them instead match any family whose family type is assignable to the
 * requested interface, then view its repository object through that interface.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Editor.Basic.Reactors.ProjectImport;

/// <summary>
/// The categorization description of a product read straight from the product, for a repository that has no
/// description cache (a project opened for import): each presence names the product's predefined family of
/// that kind, each facade is the facade of that family (a custom one's is found by its family type), or null where the product has none.
/// </summary>
internal sealed class ProductCategorizationDataFromProduct : IProductDescriptionForCategorization
{
    private readonly IReadOnlyProduct _product;

    public ProductCategorizationDataFromProduct(IReadOnlyProduct product)
    {
        // A null product throws here, so the members below can use _product without checking it.
        Guard.ThrowIf.Argument.IsNull(product);

        _product = product;
    }

    /// <summary>
    /// The untyped id's DataObjectId is used, so the description is keyed by the product's
    /// repository object.
    /// </summary>
    public RepositoryObjectId Id => _product.Id.AsUntyped().DataObjectId;

    /// <summary>
    /// ToList builds a new list on every read; it is empty, not null, when the product has no
    /// template product family.
    /// </summary>
    public IReadOnlyList<Presence<ITemplateProduct>> TemplateProductPresence => Presences<ITemplateProduct>().ToList();

    public IProductCategorization? Categorization => FacadeOrNull<IProductCategorization>();

    public IReadOnlyList<Presence<IStaticGraphicBase>> StaticGraphicBasePresence => Presences<IStaticGraphicBase>().ToList();

    /// <summary>
    /// If several families of this kind exist, only the first one GetPredefinedFamilies yields is
    /// reported; with none, the result is null.
    /// </summary>
    public Presence<IParametricGraphic>? ParametricGraphicPresence => Presences<IParametricGraphic>().FirstOrDefault();

    public Presence<IBuilding>? BuildingPresence => Presences<IBuilding>().FirstOrDefault();

    public Presence<ILevel>? LevelPresence => Presences<ILevel>().FirstOrDefault();

    public Presence<IRoom>? RoomPresence => Presences<IRoom>().FirstOrDefault();

    public Presence<ISystem>? SystemPresence => Presences<ISystem>().FirstOrDefault();

    public Presence<ISpaceConnectionPoint>? ConnectionPointPresence => Presences<ISpaceConnectionPoint>().FirstOrDefault();

    public Presence<IPrototype>? PrototypePresence => Presences<IPrototype>().FirstOrDefault();

    public Presence<IAxis>? AxisPresence => Presences<IAxis>().FirstOrDefault();

    public Presence<ISpaceGraphicModel>? SpaceGraphicModelPresence => Presences<ISpaceGraphicModel>().FirstOrDefault();

    public Presence<IRepeatAlongAxisParameters>? RepeatAlongAxisParametersPresence => Presences<IRepeatAlongAxisParameters>().FirstOrDefault();

    /// <summary>
    /// Found through CustomFacadeOrNull, which matches by family type, not through the predefined
    /// family lookup.
    /// </summary>
    public IProductManufacturer? ProductManufacturer => CustomFacadeOrNull<IProductManufacturer>();

    public ISpecificationCatalog? SpecificationCatalog => CustomFacadeOrNull<ISpecificationCatalog>();

    public IProductInformation? ProductInformation => CustomFacadeOrNull<IProductInformation>();

    public IClassification? Classification => FacadeOrNull<IClassification>();

    public Presence<IHiddenProduct>? HiddenProductPresence => Presences<IHiddenProduct>().FirstOrDefault();

    public Presence<IConstruction>? ConstructionPresence => Presences<IConstruction>().FirstOrDefault();

    public Presence<IDocumentationSet>? DocumentationSetPresence => Presences<IDocumentationSet>().FirstOrDefault();

    public Presence<IDocumentationProject>? DocumentationProjectPresence => Presences<IDocumentationProject>().FirstOrDefault();

    public Presence<IIfcModelAggregatingProduct>? IfcModelAggregatingProductPresence => Presences<IIfcModelAggregatingProduct>().FirstOrDefault();

    /// <summary>
    /// Each presence pairs the family id with the family type taken from its repository object's
    /// family description.
    /// </summary>
    private IEnumerable<Presence<TFacade>> Presences<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade =>
        _product.GetPredefinedFamilies<TFacade>().Select(family =>
            new Presence<TFacade>(family.Id, family.AsRepositoryObject().FamilyDescription.FamilyType));

    /// <summary>
    /// With no matching family the sequence is empty, so FirstOrDefault yields null.
    /// </summary>
    private TFacade? FacadeOrNull<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade =>
        _product.GetPredefinedFamilies<TFacade>().Select(family => family.Facade()).FirstOrDefault();

    /// <summary>
    /// Scans all of the product's families and keeps those whose family type implements or derives
    /// from TFacade. For example, a family whose type implements IProductManufacturer matches
    /// ProductManufacturer. As&lt;TFacade&gt; then views the repository object through that
    /// interface.
    /// </summary>
    private TFacade? CustomFacadeOrNull<TFacade>()
        where TFacade : class =>
        _product.Families.Where(family => typeof(TFacade).IsAssignableFrom(family.FamilyDescription.FamilyType))
            .Select(family => family.AsRepositoryObject().As<TFacade>()).FirstOrDefault();
}
