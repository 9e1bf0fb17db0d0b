/*
 * Builds one object for each predefined family definition class and hands it out through a
 * get-only static property, so callers reach a definition through this class instead of
 * constructing their own. The class has no methods, and its only state is the set of instances
 * made during its static initialization. Initializers run top to bottom in one pass, so a
 * definition constructor that reads another property here depends on where that property is
 * declared.
 */
namespace Eldeza.Api.Model.PredefinedFamilies;

/// <summary>
/// One shared instance of every definition, created by static initializers in the order listed when
/// the class is first used. If any constructor throws, the whole class fails with a
/// TypeInitializationException.
/// </summary>
public static class EldezaFamilies
{
    /// <summary>
    /// Each getter returns the same instance for the life of the process, so callers share one
    /// object per definition and must not expect a fresh copy.
    /// </summary>
    public static AdditionalLevelParametersDefinition AdditionalLevelParameters { get; } = new AdditionalLevelParametersDefinition();
    /// <summary>
    /// The class has no static constructor, so the runtime may run these initializers at any point
    /// before the first property is read, not exactly at that read. Code must not rely on a
    /// definition constructor running at a particular moment.
    /// </summary>
    public static AirDistributorEquipmentDefinition AirDistributorEquipment { get; } = new AirDistributorEquipmentDefinition();
    public static AttachedDocumentDefinition AttachedDocument { get; } = new AttachedDocumentDefinition();
    public static AxisDefinition Axis { get; } = new AxisDefinition();
    public static BoundingBoxSpaceFilterDefinition BoundingBoxSpaceFilter { get; } = new BoundingBoxSpaceFilterDefinition();
    /// <summary>
    /// Reading any one property, for example Building alone, still constructs every definition in
    /// this list, because static initialization of a class runs all of its initializers together.
    /// </summary>
    public static BuildingDefinition Building { get; } = new BuildingDefinition();
    public static CalculatedAirConsumptionDefinition CalculatedAirConsumption { get; } = new CalculatedAirConsumptionDefinition();
    public static CalculatedSpeedDefinition CalculatedSpeed { get; } = new CalculatedSpeedDefinition();
    public static ChecksDefinition Checks { get; } = new ChecksDefinition();
    public static ClassificationDefinition Classification { get; } = new ClassificationDefinition();
    public static ColorByVelocityDefinition ColorByVelocity { get; } = new ColorByVelocityDefinition();
    public static CrossVentilationEquipmentDefinition CrossVentilationEquipment { get; } = new CrossVentilationEquipmentDefinition();
    /// <summary>
    /// The runtime runs a type's static initialization once and makes other threads wait until it
    /// finishes. Two threads reading properties at startup therefore get the same instances without
    /// any locking in this class.
    /// </summary>
    public static CurrentBuildingSelectionDefinition CurrentBuildingSelection { get; } = new CurrentBuildingSelectionDefinition();
    public static CurrentDwgViewTemplateDefinition CurrentDwgViewTemplate { get; } = new CurrentDwgViewTemplateDefinition();
    public static CurrentSystemSelectionDefinition CurrentSystemSelection { get; } = new CurrentSystemSelectionDefinition();
    public static CurrentTableViewProfileDefinition CurrentTableViewProfile { get; } = new CurrentTableViewProfileDefinition();
    public static DeprecatedObjectDefinition DeprecatedObject { get; } = new DeprecatedObjectDefinition();
    public static DiffuserVentilationEquipmentDefinition DiffuserVentilationEquipment { get; } = new DiffuserVentilationEquipmentDefinition();
    public static DocumentationProjectDefinition DocumentationProject { get; } = new DocumentationProjectDefinition();
    public static DocumentationSetCountersDefinition DocumentationSetCounters { get; } = new DocumentationSetCountersDefinition();
    public static DocumentationSetDefinition DocumentationSet { get; } = new DocumentationSetDefinition();
    public static DocumentationSetViewPositionDefinition DocumentationSetViewPosition { get; } = new DocumentationSetViewPositionDefinition();
    /// <summary>
    /// Each property has only a getter with an initializer, so the reference can never be swapped,
    /// but the object it points to is shared. If a definition exposes settable state, a change made
    /// through one caller is seen by every other caller, including later tests run in the same
    /// process.
    /// </summary>
    public static DuckVentilationEquipmentDefinition DuckVentilationEquipment { get; } = new DuckVentilationEquipmentDefinition();
    /// <summary>
    /// The ventilation definitions from this folder are listed alphabetically among the rest, and a
    /// new definition needs its own line here to be reachable.
    /// </summary>
    public static DuctBendVentilationEquipmentDefinition DuctBendVentilationEquipment { get; } = new DuctBendVentilationEquipmentDefinition();
    public static DwgViewParametersDefinition DwgViewParameters { get; } = new DwgViewParametersDefinition();
    /// <summary>
    /// Within this class the simple name DwgViewTemplate resolves to this property. Code added here
    /// that needs the model type of that name must spell it in full, as the graphical layout
    /// definition does with Eldeza.ModelsRepository.BasicData.DwgViewTemplate.
    /// </summary>
    public static DwgViewTemplateDefinition DwgViewTemplate { get; } = new DwgViewTemplateDefinition();
    public static DwgViewTemplateFamilyFilterDefinition DwgViewTemplateFamilyFilter { get; } = new DwgViewTemplateFamilyFilterDefinition();
    public static DwgViewTemplateFilterByReferencedObjectDefinition DwgViewTemplateFilterByReferencedObject { get; } = new DwgViewTemplateFilterByReferencedObjectDefinition();
    /// <summary>
    /// Building this instance first runs its property initializers, which set FamilyName and create
    /// the GraphicalLayoutKind description. The base constructor runs next, and then Initialize, so
    /// both values are already in place when Initialize reads them.
    /// </summary>
    public static DwgViewTemplateGraphicalLayoutDefinition DwgViewTemplateGraphicalLayout { get; } = new DwgViewTemplateGraphicalLayoutDefinition();
    public static DwgViewTemplateGraphicalLayoutMatcherDefinition DwgViewTemplateGraphicalLayoutMatcher { get; } = new DwgViewTemplateGraphicalLayoutMatcherDefinition();
    public static DwgViewTemplateInstanceFilterDefinition DwgViewTemplateInstanceFilter { get; } = new DwgViewTemplateInstanceFilterDefinition();
    public static DwgViewTemplatePropertyFilterDefinition DwgViewTemplatePropertyFilter { get; } = new DwgViewTemplatePropertyFilterDefinition();
    /// <summary>
    /// Each line calls new for its own class, so no two properties return the same object, even
    /// when their classes look related.
    /// </summary>
    public static EditableAirConsumptionDefinition EditableAirConsumption { get; } = new EditableAirConsumptionDefinition();
    public static ElementGraphicSymbolDefinition ElementGraphicSymbol { get; } = new ElementGraphicSymbolDefinition();
    public static FixturesVentilationEquipmentDefinition FixturesVentilationEquipment { get; } = new FixturesVentilationEquipmentDefinition();
    public static GenericDocumentationSheetDefinition GenericDocumentationSheet { get; } = new GenericDocumentationSheetDefinition();
    public static GlobalTransformationMatrixDefinition GlobalTransformationMatrix { get; } = new GlobalTransformationMatrixDefinition();
    public static HeightFromLevelMarkDefinition HeightFromLevelMark { get; } = new HeightFromLevelMarkDefinition();
    public static HighlightedSystemsDefinition HighlightedSystems { get; } = new HighlightedSystemsDefinition();
    public static IfcGlobalIdDefinition IfcGlobalId { get; } = new IfcGlobalIdDefinition();
    public static IfcGraphicsDefinition IfcGraphics { get; } = new IfcGraphicsDefinition();
    public static IfcImportedProductReferenceDefinition IfcImportedProductReference { get; } = new IfcImportedProductReferenceDefinition();
    public static IfcMappingClassTranslationRuleDefinition IfcMappingClassTranslationRule { get; } = new IfcMappingClassTranslationRuleDefinition();
    public static IfcMappingFamilyFilterDefinition IfcMappingFamilyFilter { get; } = new IfcMappingFamilyFilterDefinition();
    public static IfcMappingFilterByReferencedObjectDefinition IfcMappingFilterByReferencedObject { get; } = new IfcMappingFilterByReferencedObjectDefinition();
    public static IfcMappingInstanceFilterDefinition IfcMappingInstanceFilter { get; } = new IfcMappingInstanceFilterDefinition();
    public static IfcMappingInstanceTranslationRuleDefinition IfcMappingInstanceTranslationRule { get; } = new IfcMappingInstanceTranslationRuleDefinition();
    public static IfcMappingProfileDefinition IfcMappingProfile { get; } = new IfcMappingProfileDefinition();
    public static IfcMappingPropertyExportTranslationRuleDefinition IfcMappingPropertyExportTranslationRule { get; } = new IfcMappingPropertyExportTranslationRuleDefinition();
    public static IfcMappingPropertyFilterDefinition IfcMappingPropertyFilter { get; } = new IfcMappingPropertyFilterDefinition();
    public static IfcMappingPropertyImportTranslationRuleDefinition IfcMappingPropertyImportTranslationRule { get; } = new IfcMappingPropertyImportTranslationRuleDefinition();
    public static IfcMappingSchemaVersionProfileDefinition IfcMappingSchemaVersionProfile { get; } = new IfcMappingSchemaVersionProfileDefinition();
    public static IfcModelAggregatingProductDefinition IfcModelAggregatingProduct { get; } = new IfcModelAggregatingProductDefinition();
    public static IsometricDwgViewParametersDefinition IsometricDwgViewParameters { get; } = new IsometricDwgViewParametersDefinition();
    /// <summary>
    /// Moving a line changes when its object is built relative to the others. For example, if
    /// JointElementSelectionRuleDefinition's constructor read EldezaFamilies.Level, which is
    /// declared further down, it would get null during this pass. A read of Axis, declared above,
    /// would return the finished Axis instance. Reads of properties below do not start their
    /// initialization early.
    /// </summary>
    public static JointElementConnectionFilterDefinition JointElementConnectionFilter { get; } = new JointElementConnectionFilterDefinition();
    public static JointElementFamilyPropertyFilterDefinition JointElementFamilyPropertyFilter { get; } = new JointElementFamilyPropertyFilterDefinition();
    public static JointElementMasterProductMatchingFilterDefinition JointElementMasterProductMatchingFilter { get; } = new JointElementMasterProductMatchingFilterDefinition();
    public static JointElementProductFilterDefinition JointElementProductFilter { get; } = new JointElementProductFilterDefinition();
    public static JointElementProductMatcherDefinition JointElementProductMatcher { get; } = new JointElementProductMatcherDefinition();
    public static JointElementSelectionRuleDefinition JointElementSelectionRule { get; } = new JointElementSelectionRuleDefinition();
    public static LeaderTemplateDefinition LeaderTemplate { get; } = new LeaderTemplateDefinition();
    public static LevelDefinition Level { get; } = new LevelDefinition();
    public static LinearVentilationEquipmentDefinition LinearVentilationEquipment { get; } = new LinearVentilationEquipmentDefinition();
    public static LinearVolumeDefinition LinearVolume { get; } = new LinearVolumeDefinition();
    public static MainSetDocumentDefinition MainSetDocument { get; } = new MainSetDocumentDefinition();
    public static MainSetSheetDefinition MainSetSheet { get; } = new MainSetSheetDefinition();
    public static MinimumAllowableCrossSectionalAreaDefinition MinimumAllowableCrossSectionalArea { get; } = new MinimumAllowableCrossSectionalAreaDefinition();
    public static MultilineLeaderDefinition MultilineLeader { get; } = new MultilineLeaderDefinition();
    /// <summary>
    /// Each property is declared with exactly the concrete class it creates, so callers reach that
    /// class's own members without a cast. Changing a property to a base type would hide those
    /// members from existing callers.
    /// </summary>
    public static ParametricGraphicDefinition ParametricGraphic { get; } = new ParametricGraphicDefinition();
    public static PlugVentilationEquipmentDefinition PlugVentilationEquipment { get; } = new PlugVentilationEquipmentDefinition();
    public static PressureLossDefinition PressureLoss { get; } = new PressureLossDefinition();
    public static ProductCategorizationDefinition ProductCategorization { get; } = new ProductCategorizationDefinition();
    public static ProductCurrentLevelDefinition ProductCurrentLevel { get; } = new ProductCurrentLevelDefinition();
    public static ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplateDefinition ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate { get; } = new ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplateDefinition();
    public static ProductInstanceExcludeFromApplyingLeadersByViewTemplateDefinition ProductInstanceExcludeFromApplyingLeadersByViewTemplate { get; } = new ProductInstanceExcludeFromApplyingLeadersByViewTemplateDefinition();
    public static ProductInstanceUserDefinedLayerDefinition ProductInstanceUserDefinedLayer { get; } = new ProductInstanceUserDefinedLayerDefinition();
    public static ProductNameDefinition ProductName { get; } = new ProductNameDefinition();
    public static ProductViewFiltersDefinition ProductViewFilters { get; } = new ProductViewFiltersDefinition();
    public static PrototypeDefinition Prototype { get; } = new PrototypeDefinition();
    public static ReferenceDocumentDefinition ReferenceDocument { get; } = new ReferenceDocumentDefinition();
    public static RepeatAlongAxisParametersDefinition RepeatAlongAxisParameters { get; } = new RepeatAlongAxisParametersDefinition();
    public static RoomDefinition Room { get; } = new RoomDefinition();
    public static SimpleLeaderDefinition SimpleLeader { get; } = new SimpleLeaderDefinition();
    public static SlopeLeaderDefinition SlopeLeader { get; } = new SlopeLeaderDefinition();
    public static SpaceConnectionDefinition SpaceConnection { get; } = new SpaceConnectionDefinition();
    public static SpaceConnectionPointDefinition SpaceConnectionPoint { get; } = new SpaceConnectionPointDefinition();
    public static SpaceDwgViewParametersDefinition SpaceDwgViewParameters { get; } = new SpaceDwgViewParametersDefinition();
    public static SpaceGraphicModelDefinition SpaceGraphicModel { get; } = new SpaceGraphicModelDefinition();
    public static SpaceGripDefinition SpaceGrip { get; } = new SpaceGripDefinition();
    public static SpaceMeshDefinition SpaceMesh { get; } = new SpaceMeshDefinition();
    public static SpaceSphereDefinition SpaceSphere { get; } = new SpaceSphereDefinition();
    public static SpaceSquareDefinition SpaceSquare { get; } = new SpaceSquareDefinition();
    /// <summary>
    /// Only the instances are cached here. The graphical layout definition, for one, has a public
    /// constructor, so it can be created elsewhere too. An object built that way is separate, and
    /// comparing its reference with the property here gives false.
    /// </summary>
    public static SpecificationOrderDefinition SpecificationOrder { get; } = new SpecificationOrderDefinition();
    public static SpecificationProjectDefinition SpecificationProject { get; } = new SpecificationProjectDefinition();
    public static SpecificationTypeDefinition SpecificationType { get; } = new SpecificationTypeDefinition();
    /// <summary>
    /// Each property is named after its class without the Definition suffix, and the list is sorted
    /// by class name. That sort is why StaticGraphicCompressible sits ahead of StaticGraphic and
    /// DuckVentilationEquipment ahead of DuctBendVentilationEquipment.
    /// </summary>
    public static StaticGraphicCompressibleDefinition StaticGraphicCompressible { get; } = new StaticGraphicCompressibleDefinition();
    public static StaticGraphicDefinition StaticGraphic { get; } = new StaticGraphicDefinition();
    /// <summary>
    /// Inside this class the name System refers to this property rather than the System namespace,
    /// so code added here must write global::System for the namespace.
    /// </summary>
    public static SystemDefinition System { get; } = new SystemDefinition();
    public static SystemEnterVentilationEquipmentDefinition SystemEnterVentilationEquipment { get; } = new SystemEnterVentilationEquipmentDefinition();
    /// <summary>
    /// After initialization a getter here only returns the stored reference, so reading a property
    /// repeatedly, even inside loops, does no further construction.
    /// </summary>
    public static TableReferenceDefinition TableReference { get; } = new TableReferenceDefinition();
    public static TableViewColumnInfoDefinition TableViewColumnInfo { get; } = new TableViewColumnInfoDefinition();
    public static TableViewColumnReflectionDefinition TableViewColumnReflection { get; } = new TableViewColumnReflectionDefinition();
    public static TableViewFilterByFamilyDefinition TableViewFilterByFamily { get; } = new TableViewFilterByFamilyDefinition();
    public static TableViewFilterByPropertyConditionDefinition TableViewFilterByPropertyCondition { get; } = new TableViewFilterByPropertyConditionDefinition();
    public static TableViewFilterByPropertyExpressionDefinition TableViewFilterByPropertyExpression { get; } = new TableViewFilterByPropertyExpressionDefinition();
    public static TableViewFilterByReferencedObjectDefinition TableViewFilterByReferencedObject { get; } = new TableViewFilterByReferencedObjectDefinition();
    /// <summary>
    /// Because every definition is built before any property returns, an exception from a
    /// constructor near the end, such as TotalPressureLoss, also blocks access to definitions near
    /// the top, such as AdditionalLevelParameters. After such a failure, every later read of any
    /// property rethrows the same TypeInitializationException for the rest of the process.
    /// </summary>
    public static TableViewFilterDefinition TableViewFilter { get; } = new TableViewFilterDefinition();
    public static TableViewGroupDefinition TableViewGroup { get; } = new TableViewGroupDefinition();
    public static TableViewProfileDefinition TableViewProfile { get; } = new TableViewProfileDefinition();
    public static TaggedCrossSectionAreasDefinition TaggedCrossSectionAreas { get; } = new TaggedCrossSectionAreasDefinition();
    public static TeeVentilationEquipmentDefinition TeeVentilationEquipment { get; } = new TeeVentilationEquipmentDefinition();
    public static TemplateLeaderReferenceDefinition TemplateLeaderReference { get; } = new TemplateLeaderReferenceDefinition();
    public static TotalPressureLossDefinition TotalPressureLoss { get; } = new TotalPressureLossDefinition();
    public static TraceGraphicSymbolDefinition TraceGraphicSymbol { get; } = new TraceGraphicSymbolDefinition();
    public static TraceSurfaceIncutPointsDefinition TraceSurfaceIncutPoints { get; } = new TraceSurfaceIncutPointsDefinition();
    public static ViewCurrentLevelDefinition ViewCurrentLevel { get; } = new ViewCurrentLevelDefinition();
    public static ViewPathDefinition ViewPath { get; } = new ViewPathDefinition();
    public static VisibleLevelsSelectionDefinition VisibleLevelsSelection { get; } = new VisibleLevelsSelectionDefinition();
    /// <summary>
    /// A definition added after this line is built last, so its constructor may read any property
    /// above it. No earlier definition can read the new one during initialization, because it would
    /// still get null.
    /// </summary>
    public static VisibleSystemsSelectionDefinition VisibleSystemsSelection { get; } = new VisibleSystemsSelectionDefinition();
}
