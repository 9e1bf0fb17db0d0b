/*
 * Holds one string constant per command, roughly grouped by feature: connection points, graphic
 * import, IFC exchange, graphic symbols, view-template assignment, leaders, references and tables,
 * components, debug display and layers. The values follow one prefixed, upper-case,
 * underscore-separated pattern. The member names mix styles: some end in CadCommandName or
 * CommandName and some do not, and the suffix never appears in the value.
 */
namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Names registered with the CAD host as commands. Menus and scripts invoke commands by these
/// strings, so changing a value breaks every caller that uses the old name. Member names do not
/// always match their values; for example, ImportToProject maps to ELDEZA_IMPORTTOREPO, and
/// ImportModelFromIFC maps to a name about extracting products.
/// </summary>
public static class CadCommandNames
{
    /// <summary>
    /// Four commands act on connection points: add one, change its geometry, reverse its normal,
    /// and rotate it around its normal.
    /// </summary>
    public const string AddConnectionPoint = "ELDEZA_ADD_CONNECTION_POINT";
    public const string ChangeConnectionPointGeometry = "ELDEZA_CHANGE_CONNECTION_POINT_GEOMETRY";
    public const string ReverseConnectionPointNormal = "ELDEZA_REVERSE_CONNECTION_POINT_NORMAL";
    public const string RotateConnectionPointAroundNormal = "ELDEZA_ROTATE_CONNECTION_POINT_AROUND_NORMAL";
    /// <summary>
    /// Import a graphic, or replace an existing graphic with an imported one.
    /// </summary>
    public const string ImportGraphic = "ELDEZA_IMPORT_GRAPHIC";
    public const string ReplaceGraphicWithImported = "ELDEZA_REPLACE_GRAPHIC_WITH_IMPORTED";
    /// <summary>
    /// The member name ends in CadCommand, but it holds a plain command string like its neighbours.
    /// </summary>
    public const string RotateAroundConnectionPointCadCommand = "ELDEZA_ROTATE_AROUND_CONNECTION_POINT";
    public const string ImportToProject = "ELDEZA_IMPORTTOREPO";
    public const string ImportCustomOptions = "ELDEZA_IMPORT_CUSTOM_OPTIONS";
    /// <summary>
    /// The import and update values differ only in their leading verb, which is the only thing
    /// telling the two commands apart.
    /// </summary>
    public const string ImportModelFromIFC = "ELDEZA_EXTRACT_PRODUCTS_FROM_IFC";
    public const string UpdateModelFromIFC = "ELDEZA_UPDATE_PRODUCTS_FROM_IFC";
    public const string ExportModelToIFC = "ELDEZA_EXPORT_TO_IFC";
    public const string AddTraceAxis = "ELDEZA_ADD_TRACE_AXIS";
    public const string RepeatAlongAxisCadCommandName = "ELDEZA_REPEAT_ALONG_AXIS";
    public const string OpenGraphicSymbolDwgFileCadCommandName = "ELDEZA_OPEN_GRAPHIC_SYMBOL_DWG_FILE";
    public const string AddGraphicSymbolsCadCommandName = "ELDEZA_ADD_GRAPHIC_SYMBOL";
    public const string ReplaceGraphicSymbolsCadCommandName = "ELDEZA_REPLACE_GRAPHIC_SYMBOL";

    /// <summary>
    /// Three resize choices for graphic symbols: match the object dimensions, match the connection
    /// points, or do not resize.
    /// </summary>
    public const string ResizeGraphicSymbolsToMatchObjectDimensionsCadCommandName =
        "ELDEZA_RESIZE_GRAPHIC_SYMBOL_TO_MATCH_OBJECT_DIMENSIONS";

    public const string ResizeGraphicSymbolsToMatchConnectionPointsCadCommandName =
        "ELDEZA_RESIZE_GRAPHIC_SYMBOL_TO_MATCH_CONNECTION_POINTS";

    public const string DoNotResizeGraphicSymbolsCadCommandName =
        "ELDEZA_DO_NOT_RESIZE_GRAPHIC_SYMBOL";

    public const string AddTraceGraphicSymbolsCadCommandName = "ELDEZA_ADD_TRACE_GRAPHIC_SYMBOL";
    /// <summary>
    /// Assign and do-not-assign pairs exist for leaders, for graphic symbols, and for both
    /// together. The spelling varies within a pair: the assign value for leaders uses LEADER, while
    /// its do-not counterpart uses LEADERS. Copy each value exactly rather than deriving one from
    /// another.
    /// </summary>
    public const string DoNotAssignLeadersByViewTemplateCadCommandName = "ELDEZA_DO_NOT_ASSIGN_LEADERS_BY_VIEW_TEMPLATE";
    public const string AssignLeadersByViewTemplate = "ELDEZA_ASSIGN_LEADER_BY_VIEW_TEMPLATE";
    public const string DoNotAssignGraphicSymbolByViewTemplateCadCommandName = "ELDEZA_DO_NOT_ASSIGN_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE";
    public const string AssignGraphicSymbolByViewTemplate = "ELDEZA_ASSIGN_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE";
    public const string AssignLeadersAndGraphicSymbolByViewTemplate = "ELDEZA_ASSIGN_LEADERS_AND_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE";
    public const string DoNotAssignLeadersAndGraphicSymbolByViewTemplateCadCommandName = "ELDEZA_DO_NOT_ASSIGN_LEADERS_AND_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE";
    /// <summary>
    /// Reset a single option's position, or its properties, back to the templated state.
    /// </summary>
    public const string ResetOptionPositionToTemplated = "ELDEZA_RESET_OPTION_POSITION_TO_TEMPLATED";
    public const string ResetOptionPropertiesToTemplated = "ELDEZA_RESET_OPTION_PROPERTIES_TO_TEMPLATED";
    public const string ShowGraphicSymbolPropertyPageCadCommandName = "ELDEZA_SHOW_GRAPHIC_SYMBOL_PROPERTY_PAGE";
    /// <summary>
    /// A plain leader, versus a leader built from a leader template.
    /// </summary>
    public const string AddLeaderCadCommandName = "ELDEZA_ADD_LEADER";
    public const string AddLeaderByLeaderTemplateCadCommandName = "ELDEZA_ADD_LEADER_BY_TEMPLATE";
    public const string AddProductInstanceCadCommandName = "ELDEZA_ADD_PRODUCT_INSTANCE";
    /// <summary>
    /// Add commands for view clip references, table references and two kinds of register.
    /// </summary>
    public const string AddViewClipReferenceCadCommandName = "ELDEZA_ADD_VIEW_CLIP_REFERENCE";
    public const string AddTableReferenceCadCommandName = "ELDEZA_ADD_TABLE_REFERENCE";
    public const string AddWorkingDrawingsRegisterCadCommandName = "ELDEZA_ADD_WORKING_DRAWINGS_REGISTER";
    public const string AddReferenceAndAttachedDocumentsRegisterCadCommandName = "ELDEZA_ADD_REFERENCE_AND_ATTACHED_DOCUMENTS_REGISTER";
    /// <summary>
    /// Capture a table template, capture a stamp-table template, and place a stamp.
    /// </summary>
    public const string CaptureTableTemplateCadCommandName = "ELDEZA_CAPTURE_TABLE_TEMPLATE";
    public const string CaptureStampTableTemplateCadCommandName = "ELDEZA_CAPTURE_STAMP_TABLE_TEMPLATE";
    public const string PlaceStampCadCommandName = "ELDEZA_PLACE_STAMP";
    public const string AddPointBasedGraphicalLayoutInstanceCadCommandName = "ELDEZA_ADD_POINT_BASED_GRAPHICAL_LAYOUT_INSTANCE";
    public const string AddLinearGraphicalLayoutInstanceCadCommandName = "ELDEZA_ADD_LINEAR_GRAPHICAL_LAYOUT_INSTANCE";
    public const string CreateNewComponentCommandName = "ELDEZA_CREATE_NEW_COMPONENT";
    public const string CreateNewComponentFromTemplateCommandName = "ELDEZA_CREATE_NEW_COMPONENT_FROM_TEMPLATE";
    /// <summary>
    /// The member says instances in the plural, while the value ends in INSTANCE. Callers must use
    /// the value as written.
    /// </summary>
    public const string ShowBoundProductInstancesCadCommandName = "ELDEZA_SHOW_BOUND_PRODUCT_INSTANCE";
    /// <summary>
    /// The member says Product, while the value refers to a component in the project manager.
    /// </summary>
    public const string ShowProductCadCommandName = "ELDEZA_SHOW_COMPONENT_IN_PROJECT_MANAGER";
    /// <summary>
    /// Open and select-in-project-manager pairs for table and clip source views, followed by adding
    /// and removing points on a view clip reference.
    /// </summary>
    public const string OpenTableSourceViewCadCommandName = "ELDEZA_OPEN_TABLE_SOURCE_VIEW";
    public const string SelectTableSourceViewCadCommandName = "ELDEZA_SELECT_TABLE_SOURCE_VIEW_IN_PROJECT_MANAGER";
    public const string OpenClipSourceViewCadCommandName = "ELDEZA_OPEN_CLIP_SOURCE_VIEW";
    public const string SelectClipSourceViewCadCommandName = "ELDEZA_SELECT_CLIP_SOURCE_VIEW_IN_PROJECT_MANAGER";
    public const string AddPointToViewClipReferenceCadCommandName = "ELDEZA_ADD_POINT_TO_VIEW_CLIP_REFERENCE";
    public const string RemovePointFromViewClipReferenceCadCommandName = "ELDEZA_REMOVE_POINT_FROM_VIEW_CLIP_REFERENCE";
    /// <summary>
    /// The value names a 2D view template, although the member name does not.
    /// </summary>
    public const string EditViewTemplateCadCommandName = "ELDEZA_EDIT_2D_VIEW_TEMPLATE";
    /// <summary>
    /// Debug display commands: normals can be toggled and configured, while bounding boxes can only
    /// be toggled.
    /// </summary>
    public const string ToggleDebugNormalsCadCommandName = "ELDEZA_TOGGLE_DEBUG_NORMALS";
    public const string ConfigureDebugNormalsCadCommandName = "ELDEZA_CONFIGURE_DEBUG_NORMALS";
    public const string ToggleDebugBoundingBoxesCadCommandName = "ELDEZA_TOGGLE_DEBUG_BOUNDING_BOXES";
    /// <summary>
    /// Set a layer on product instances, or reset it.
    /// </summary>
    public const string SetProductInstancesLayerCadCommandName = "ELDEZA_SET_LAYER";
    public const string ResetProductInstancesLayerCadCommandName = "ELDEZA_RESET_LAYER";
    public const string ImportConnectionPointsFromParametricGraphic = "ELDEZA_IMPORT_CONNECTION_POINTS_FROM_PARAMETRIC_GRAPHIC";
    public const string BindLeaderPositionToProductInstanceCadCommandName = "ELDEZA_BIND_LEADER_POSITION_TO_PRODUCT_INSTANCE";

    /// <summary>
    /// A built-in host command, not one of the add-in's own ELDEZA-prefixed commands.
    /// </summary>
    public const string RegenCadCommandName = "REGEN";
}
