/*
 * Holds the built-in category names as static read-only fields, each wrapping one resource string,
 * so other code can refer to a category by field instead of repeating its text. All fields are
 * created together the first time any member of the class is used, and they keep those values for
 * the life of the process.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Built-in category names, each built from a localized resource string, so equality depends on the
/// resource text in force when this class is first used.
/// </summary>
public static class BuiltInCategories
{
    /// <summary>
    /// Static initializers run once, top to bottom in this order. If any resource lookup throws,
    /// the whole type fails to initialize, and every later access to any field here throws a
    /// TypeInitializationException, not only access to the failing one. Changing the UI culture
    /// after first use does not rebuild these names.
    /// </summary>
    public static readonly CategoryName TrashCan = new(Strings.TrashCan);
    public static readonly CategoryName Components = new(Strings.Components);
    public static readonly CategoryName Template = new(Strings.Template);
    public static readonly CategoryName DocumentationSets = new(Strings.DocumentationSets);
    /// <summary>
    /// The field name and resource key differ here. Designed reads the DesignedComponents entry,
    /// and the next two fields likewise read CatalogedComponents and ImportedComponents, so look up
    /// the resource by the key in the initializer, not by the field name.
    /// </summary>
    public static readonly CategoryName Designed = new(Strings.DesignedComponents);
    public static readonly CategoryName Cataloged = new(Strings.CatalogedComponents);
    public static readonly CategoryName ImportedFromIFC = new(Strings.ImportedComponents);
    public static readonly CategoryName IfcModelAggregatingProducts = new(Strings.IFCModelAggregatingProducts);
    public static readonly CategoryName Graphics = new(Strings.Graphics);
    public static readonly CategoryName StaticGraphic = new(Strings.StaticGraphic);
    public static readonly CategoryName ParametricGraphic = new(Strings.ParametricGraphic);
    public static readonly CategoryName Systems = new(Strings.Systems);
    public static readonly CategoryName Repeater = new(Strings.Repeater);
    public static readonly CategoryName BuildingLevelRoom = new(Strings.BuildingLevelRoom);
    public static readonly CategoryName ConnectionPoints = new(Strings.ConnectionPoints);
    public static readonly CategoryName Products = new(Strings.Products);
    public static readonly CategoryName TableViewsProfiles = new(Strings.TableViewsProfiles);
    public static readonly CategoryName LeaderTemplates = new(Strings.LeaderTemplates);
    public static readonly CategoryName DwgViewTemplates = new(Strings.DwgViewTemplates);
    public static readonly CategoryName JointElementsSelectionProfiles = new(Strings.JointElementsSelectionProfiles);
    public static readonly CategoryName DwgViewTemplateGraphicalLayout = new(Strings.DwgViewTemplateGraphicalLayout);
    public static readonly CategoryName DocumentationProjects = new(Strings.DocumentationProjects);
    public static readonly CategoryName IfcMappingProfiles = new(Strings.IfcMappingProfiles);
    public static readonly CategoryName Rooms = new(Strings.Rooms);
    public static readonly CategoryName Constructions = new(Strings.Constructions);
    public static readonly CategoryName BuildingConstructions = new(Strings.BuildingConstructions);
    public static readonly CategoryName LevelConstructions = new(Strings.LevelConstructions);
    public static readonly CategoryName CustomConstructions = new(Strings.CustomConstructions);
    public static readonly CategoryName DocumentationRegisterTemplates = new(Strings.DocumentationRegisterTemplates);
    public static readonly CategoryName StampTemplates = new(Strings.StampTemplates);
    /// <summary>
    /// Any hierarchy containing this category reports itself as hidden.
    /// </summary>
    public static readonly CategoryName Hidden = new(Strings.Hidden);
}
