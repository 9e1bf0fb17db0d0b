using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.Equipment;
using Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using Eldeza.ModelsRepository.DataCache.OldFamilies;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// Each method returns a snapshot of one kind of computed project data.
/// </summary>
public interface IConcurrentClientRepository
{
    /// <returns>
    /// The project's data.
    /// </returns>
    IProjectData GetProductsData();

    /// <returns>
    /// The template product's data.
    /// </returns>
    ITemplateProductsData GetTemplateProductsData();

    /// <returns>
    /// The project's product family facades' data.
    /// </returns>
    IProjectFamilyFacadesData GetFamiliesData();

    /// <returns>
    /// The project's VCS data.
    /// </returns>
    IVCSData GetVCSData();

    /// <returns>
    /// The project's VCS local changes notifications' data.
    /// </returns>
    IVCSLocalChangesData GetVCSLocalChangesData();

    /// <returns>
    /// The project's exclusivity violation data.
    /// </returns>
    IProjectFamilyExclusivityViolationData GetExclusivityViolationData();

    /// <returns>
    /// The project's cyclic dependencies data.
    /// </returns>
    IProjectProductCyclicDependenciesData GetCyclicDependenciesData();

    /// <returns>
    /// The project's view clip reference cyclic dependencies' data.
    /// </returns>
    IProjectViewClipReferenceCyclicDependenciesData GetViewClipReferenceCyclicDependenciesData();

    /// <returns>
    /// The project's unique identifier violations data.
    /// </returns>
    IProjectUniqueIdViolationsData GetUniqueIdViolationsData();

    /// <returns>
    /// The project's ventilation system errors data.
    /// </returns>
    IProjectVentilationErrorsData GetVentilationSystemErrorsData();

    /// <returns>
    /// The data of the products with room option data.
    /// </returns>
    IProductsWithRoomOptionData GetProductsWithRoomOptionData();

    /// <returns>
    /// The data of the products with level option data.
    /// </returns>
    IProductsWithLevelOptionData GetProductsWithLevelOptionData();

    /// <returns>
    /// The data of the products with building option data.
    /// </returns>
    IProductsWithBuildingOptionData GetProductsWithBuildingOptionData();

    /// <returns>
    /// The data of the products with system option data.
    /// </returns>
    IProductsWithSystemOptionData GetProductsWithSystemOptionData();

    /// <returns>
    /// The data of the products with connection point option data.
    /// </returns>
    IProductsWithConnectionPointOptionData GetProductsWithConnectionPointOptionData();

    /// <returns>
    /// The data of the products with table view profile option data.
    /// </returns>
    IProductsWithTableViewProfileOptionData GetProductsWithTableViewProfileOptionData();

    /// <returns>
    /// The data of the products with DWG view template option data.
    /// </returns>
    IProductsWithDwgViewTemplateOptionData GetProductsWithDwgViewTemplateOptionData();

    /// <returns>
    /// The data of the products with IFC mapping profile option data.
    /// </returns>
    IProductsWithIfcMappingProfileData GetProductsWithIfcMappingProfileData();

    /// <returns>
    /// The data of the parametric graphic products.
    /// </returns>
    IParametricGraphicProductsData GetParametricGraphicProductsData();

    /// <returns>
    /// The data of the products using old families.
    /// </returns>
    ProductsWithOldFamilies GetProductsWithOldFamilies();

    /// <returns>
    /// The computed data concerning products with multiple static graphic family instances.
    /// </returns>
    IProductsWithMultipleStaticGraphicFamiliesData GetProductsWithMultipleStaticGraphicFamilies();

    /// <returns>
    /// The computed data concerning products with multiple ventilation family instances.
    /// </returns>
    IProductsWithMultipleVentilationFamiliesData GetProductsWithMultipleVentilationFamilies();

    /// <returns>
    /// The computed data concerning deprecated products.
    /// </returns>
    DeprecatedProductsData GetDeprecatedProductsData();

    /// <returns>
    /// The set of the project's products that have instances referring to a family of the given family facade.
    /// </returns>
    IStandardProductsData GetStandardProductsWithFamilyData<T>()
        where T : class, IPredefinedFamilyFacade;

    /// <returns>
    /// The project's product data of all products that use families which are associated with a linear volume
    /// definition with a distance-based length formula.
    /// </returns>
    ProjectOutdatedLinearVolumeData GetProjectOutdatedLinearVolumeData();

    /// <returns>
    /// The project's data about product instances that are placed on views with multiple DWG view template instances.
    /// </returns>
    ProductInstancesOnViewWithMultipleDwgViewLayouts GetProductInstancesOnViewWithMultipleDwgViewLayouts();

    /// <returns>
    /// The project's outdated leader templates data.
    /// </returns>
    IProjectOutdatedLeaderTemplatesData GetProjectOutdatedLeaderTemplatesData();

    /// <returns>
    /// The project's data about products that aggregate IFC models into product instances (either models or packages).
    /// This data is useful to control a UI view about errors.
    /// </returns>
    IIfcModelAggregatingProductsData GetIfcModelAggregatingProductsData();

    /// <summary>
    /// Returns the project's documentation sets data.
    /// </summary>
    ProjectDocumentationSetsData GetProjectDocumentationSetsData();
    /// <summary>
    /// Returns the marks of the project's documentation sets.
    /// </summary>
    ProjectDocumentationSetMarksData GetProjectDocumentationSetMarksData();

    /// <summary>
    /// Returns the checks of the project's sheet stamps.
    /// </summary>
    ProjectSheetStampChecksData GetProjectSheetStampChecksData();
    /// <summary>
    /// Returns the products that have table template data.
    /// </summary>
    ProductsWithTableTemplateData GetProductsWithTableTemplateData();
    /// <summary>
    /// Returns the data of tables placed in stamps.
    /// </summary>
    ProjectTablesInStampsData GetProjectTablesInStampsData();

    /// <returns>
    /// Gets all the products that have instances of a specific equipment family.
    /// </returns>
    IProductsWithSingleEquipmentFamilyData GetProductsWithSingleEquipmentFamilyData();
}
