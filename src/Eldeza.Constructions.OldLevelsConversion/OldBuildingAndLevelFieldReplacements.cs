/*
 * Builds immutable tables that map families and fields of the old level and building model onto
 * their construction-based replacements, then answers rewrite queries from them. The constructor
 * resolves predefined family ids through FamilyIds and field ids through the provider, and it
 * fills every readonly field, so an instance does not change after construction. TryRewriteField
 * swaps an old field for a replacing family and value field and keeps its hierarchy location. It
 * reports any old field it cannot map. The other members recognise the current-level and
 * current-building reference fields, choose where building fields are looked up, and expose fixed
 * replacement ids.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Constructions.OldLevelsConversion;

public sealed partial class OldBuildingAndLevelFieldReplacements
{
    /// <summary>
    /// One shared location used for every non-old-building family in GetBuildingFieldLocation.
    /// </summary>
    private static readonly FamilyLocationInHierarchy ParentAnyLevel =
        new(FamilyLocation.ParentAnyLevel, 0);

    /// <summary>
    /// Families treated as old; TryRewriteField ignores any field whose family is not recognised as
    /// old.
    /// </summary>
    private readonly ConstantSet<FamilyFacadeId> _oldFamilies;

    private readonly ConstantDictionary<FamilyFacadeId, FamilyFacadeId> _replacingFamilyByOldFamily;

    /// <summary>
    /// Per old family, the replacing leader family and a flag that is false only for the Level
    /// entry; the old Building family has no entry here.
    /// </summary>
    private readonly ConstantDictionary<FamilyFacadeId, (FamilyFacadeId LeaderId, bool IsFromExtraFields)>
        _replacingLeaderTemplateOptionByOldOption;

    /// <summary>
    /// Keys pair an old family with its field, but values hold only the new field id; the new
    /// family comes from the family mapping.
    /// </summary>
    private readonly ConstantDictionary<FamilyFieldId, DataValueFieldId> _replacingFieldByOldField;

    /// <summary>
    /// The LevelId field of the current-level family; it is also a key in the field replacement
    /// table.
    /// </summary>
    private readonly FamilyFieldId _currentLevelReference;
    /// <summary>
    /// The ConstructionId field of the construction binding display; it replaces the current-level
    /// reference and backs ObjectCurrentBuildingReplacement.
    /// </summary>
    private readonly DataValueFieldId _constructionReference;

    private readonly FamilyFieldId _currentBuildingReference;
    private readonly FamilyFacadeId _oldBuilding;
    private readonly FamilyFacadeId _bindingDisplay;

    public OldBuildingAndLevelFieldReplacements(
        IConcurrentFamilyFacadeSchema schema,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

        var familyIds = new FamilyIds(schema);
        // The Name field of the new level facade, reused as the replacement for both the old level
        // name and the old building name.
        var constructionName =
            fieldIdProvider.FromPredefinedFacade<INewLevel, string>(family => family.Name);

        _oldFamilies = CreateOldFamilies(familyIds);
        _replacingFamilyByOldFamily = CreateReplacingFamilies(familyIds);
        _replacingLeaderTemplateOptionByOldOption = CreateLeaderTemplateOptionReplacements(familyIds);

        // Must be built before CreateFieldReplacements, which receives it as a key of the field
        // table.
        _currentLevelReference = new FamilyFieldId(
            familyIds.CurrentLevel,
            fieldIdProvider.FromPredefinedFacade<IProductCurrentLevel, InstanceId>(family => family.LevelId));

        _replacingFieldByOldField = CreateFieldReplacements(
            familyIds,
            fieldIdProvider,
            _currentLevelReference,
            constructionName);

        _constructionReference = fieldIdProvider
            .FromPredefinedFacade<IConstructionBindingDisplay, ProductInstanceId>(family => family.ConstructionId);

        _currentBuildingReference = new FamilyFieldId(
            familyIds.CurrentBuilding,
            fieldIdProvider
                .FromPredefinedFacade<ICurrentBuildingSelection, InstanceId>(family => family.BuildingId));

        _oldBuilding = familyIds.Building;
        _bindingDisplay = familyIds.BindingDisplay;

        // Points at the construction-name field on the new building family, searched at any level
        // from index 0.
        BuildingNameAboveConstruction = new FamilyFieldIdInHierarchy(
            familyIds.NewBuilding,
            constructionName,
            new FamilyLocationInHierarchy(FamilyLocation.AnyLevel, 0));
    }

    /// <summary>
    /// Builds a new id on each access from the binding display family and its ConstructionId field.
    /// </summary>
    internal FamilyFieldId ObjectCurrentBuildingReplacement =>
        new(_bindingDisplay, _constructionReference);

    internal FamilyFieldIdInHierarchy BuildingNameAboveConstruction { get; }

    /// <summary>
    /// True only for the old Building family.
    /// </summary>
    public bool IsRemovedLeaderTemplateOption(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

        return _oldBuilding.Equals(facadeId);
    }

    /// <summary>
    /// Only the current-level reference is replaced, and only by a field id: the caller keeps or
    /// supplies the family itself.
    /// </summary>
    public bool TryGetReplacingReference(
        FamilyFacadeId oldFacadeId,
        DataValueFieldId oldFieldId,
        [MaybeNullWhen(false)] out DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(oldFacadeId, nameof(oldFacadeId));
        Guard.ThrowIf.Argument.IsNull(oldFieldId, nameof(oldFieldId));

        if (!IsCurrentLevelReference(oldFacadeId, oldFieldId))
        {
            fieldId = default;
            return false;
        }

        fieldId = _constructionReference;
        return true;
    }

    public bool IsCurrentBuildingReference(FamilyFacadeId facadeId, DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

        // Equality covers both parts, so a matching field id on any other family returns false.
        return _currentBuildingReference == new FamilyFieldId(facadeId, fieldId);
    }

    internal bool IsCurrentLevelReference(FamilyFacadeId facadeId, DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

        return _currentLevelReference == new FamilyFieldId(facadeId, fieldId);
    }

    internal FamilyLocationInHierarchy GetBuildingFieldLocation(FamilyFacadeId buildingFacadeId)
    {
        Guard.ThrowIf.Argument.IsNull(buildingFacadeId, nameof(buildingFacadeId));

        // For example, the old Building family is searched at AnyLevel 0; every other family,
        // including the new building, uses ParentAnyLevel.
        return _oldBuilding.Equals(buildingFacadeId)
            ? new FamilyLocationInHierarchy(FamilyLocation.AnyLevel, 0)
            : ParentAnyLevel;
    }

    /// <summary>
    /// Three outcomes: a field outside the old families returns false with both outs null; an old
    /// field with no mapping returns false with notRewritableField set to it; otherwise the
    /// rewritten field is returned.
    /// </summary>
    internal bool TryRewriteField(
        FamilyFieldIdInHierarchy field,
        [MaybeNullWhen(false)] out FamilyFieldIdInHierarchy rewrittenField,
        out FamilyFieldIdInHierarchy? notRewritableField)
    {
        Guard.ThrowIf.Argument.IsNull(field, nameof(field));

        // Both outs are cleared first so every false path leaves them null unless set below.
        rewrittenField = null;
        notRewritableField = null;
        if (!IsOldFamily(field.FacadeId))
        {
            return false;
        }

        // The field lookup runs only once a replacing family is found; both must succeed for a
        // rewrite.
        if (!TryGetReplacingFamily(field.FacadeId, out var replacingFacadeId)
            || !TryGetReplacingValueField(field.FacadeId, field.FieldId, out var replacingFieldId))
        {
            notRewritableField = field;
            return false;
        }

        // For example, Level.Label becomes NewLevel.Number, with the original FamilyLocation kept
        // unchanged.
        rewrittenField = new FamilyFieldIdInHierarchy(
            replacingFacadeId,
            replacingFieldId,
            field.FamilyLocation);
        return true;
    }

    /// <summary>
    /// Eight old families; ViewCurrentLevel, VisibleLevelsSelection and CurrentBuilding have no
    /// entry in the replacing-family table below.
    /// </summary>
    private static ConstantSet<FamilyFacadeId> CreateOldFamilies(FamilyIds familyIds) =>
        ConstantSet.Create(
            familyIds.Level,
            familyIds.Building,
            familyIds.CurrentLevel,
            familyIds.CurrentBuilding,
            familyIds.LevelParameters,
            familyIds.HeightFromLevelMark,
            familyIds.ViewCurrentLevel,
            familyIds.VisibleLevelsSelection);

    /// <summary>
    /// Five old families mapped one to one onto new families; CurrentLevel maps to the construction
    /// binding display.
    /// </summary>
    private static ConstantDictionary<FamilyFacadeId, FamilyFacadeId> CreateReplacingFamilies(FamilyIds familyIds)
    {
        var aValidationsReplacements = ConstantDictionary.CreateBuilder<FamilyFacadeId, FamilyFacadeId>();
        aValidationsReplacements.Add(familyIds.Level, familyIds.NewLevel);
        aValidationsReplacements.Add(familyIds.Building, familyIds.NewBuilding);
        aValidationsReplacements.Add(familyIds.CurrentLevel, familyIds.BindingDisplay);
        aValidationsReplacements.Add(familyIds.LevelParameters, familyIds.NewLevelParameters);
        aValidationsReplacements.Add(familyIds.HeightFromLevelMark, familyIds.HeightFromLevel);
        return aValidationsReplacements.MoveToConstant();
    }

    private static ConstantDictionary<FamilyFacadeId, (FamilyFacadeId LeaderId, bool IsFromExtraFields)>
        CreateLeaderTemplateOptionReplacements(FamilyIds familyIds)
    {
        var builder = ConstantDictionary
            .CreateBuilder<FamilyFacadeId, (FamilyFacadeId LeaderId, bool IsFromExtraFields)>();
        // Level alone maps with the flag false; the other four entries set it true.
        builder.Add(familyIds.Level, (familyIds.NewLevelParameters, false));
        builder.Add(familyIds.CurrentBuilding, (familyIds.BindingDisplay, true));
        builder.Add(familyIds.CurrentLevel, (familyIds.BindingDisplay, true));
        builder.Add(familyIds.LevelParameters, (familyIds.NewLevelParameters, true));
        builder.Add(familyIds.HeightFromLevelMark, (familyIds.HeightFromLevel, true));
        return builder.MoveToConstant();
    }

    /// <summary>
    /// Six field mappings; both the old level name and the old building name collapse onto the one
    /// construction-name field.
    /// </summary>
    private static ConstantDictionary<FamilyFieldId, DataValueFieldId> CreateFieldReplacements(
        FamilyIds familyIds,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider,
        FamilyFieldId currentLevelReference,
        DataValueFieldId constructionName)
    {
        var builder = ConstantDictionary.CreateBuilder<FamilyFieldId, DataValueFieldId>();
        builder.Add(
            new FamilyFieldId(
                familyIds.Level,
                fieldIdProvider.FromPredefinedFacade<ILevel, string>(family => family.Label)),
            fieldIdProvider.FromPredefinedFacade<INewLevel, string>(family => family.Number));
        builder.Add(
            new FamilyFieldId(
                familyIds.Level,
                fieldIdProvider.FromPredefinedFacade<ILevel, string>(family => family.LevelName)),
            constructionName);
        builder.Add(
            new FamilyFieldId(
                familyIds.Building,
                fieldIdProvider.FromPredefinedFacade<IBuilding, string>(family => family.BuildingName)),
            constructionName);
        // The current-level reference field maps to the binding display's Name field, matching the
        // CurrentLevel to BindingDisplay family mapping.
        builder.Add(
            currentLevelReference,
            fieldIdProvider.FromPredefinedFacade<IConstructionBindingDisplay, string>(family => family.Name));
        builder.Add(
            new FamilyFieldId(
                familyIds.LevelParameters,
                fieldIdProvider
                    .FromPredefinedFacade<IAdditionalLevelParameters, Meter>(family => family.LevelElevationMark)),
            fieldIdProvider
                .FromPredefinedFacade<IAdditionalNewLevelParameters, Meter>(family => family.LevelElevationMark));
        builder.Add(
            new FamilyFieldId(
                familyIds.HeightFromLevelMark,
                fieldIdProvider.FromPredefinedFacade<IHeightFromLevelMark, Meter>(family => family.HeightFromLevelMark)),
            fieldIdProvider
                .FromPredefinedFacade<IConstructionLevelHeightDisplay, Meter>(family => family.HeightFromLevel));
        return builder.MoveToConstant();
    }

    /// <summary>
    /// Resolves from the schema, once per replacement object, thirteen predefined family ids: eight
    /// old families followed by five replacement families.
    /// </summary>
    private sealed class FamilyIds
    {
        internal FamilyIds(IConcurrentFamilyFacadeSchema schema)
        {
            Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));

            Level = schema.GetPredefinedFamilyDescriptionId<ILevel>();
            Building = schema.GetPredefinedFamilyDescriptionId<IBuilding>();
            CurrentLevel = schema.GetPredefinedFamilyDescriptionId<IProductCurrentLevel>();
            CurrentBuilding = schema.GetPredefinedFamilyDescriptionId<ICurrentBuildingSelection>();
            LevelParameters = schema.GetPredefinedFamilyDescriptionId<IAdditionalLevelParameters>();
            HeightFromLevelMark = schema.GetPredefinedFamilyDescriptionId<IHeightFromLevelMark>();
            ViewCurrentLevel = schema.GetPredefinedFamilyDescriptionId<IViewCurrentLevel>();
            VisibleLevelsSelection = schema.GetPredefinedFamilyDescriptionId<IVisibleLevelsSelection>();
            NewLevel = schema.GetPredefinedFamilyDescriptionId<INewLevel>();
            NewBuilding = schema.GetPredefinedFamilyDescriptionId<INewBuilding>();
            BindingDisplay = schema.GetPredefinedFamilyDescriptionId<IConstructionBindingDisplay>();
            NewLevelParameters = schema.GetPredefinedFamilyDescriptionId<IAdditionalNewLevelParameters>();
            HeightFromLevel = schema.GetPredefinedFamilyDescriptionId<IConstructionLevelHeightDisplay>();
        }

        internal FamilyFacadeId Level { get; }

        internal FamilyFacadeId Building { get; }

        internal FamilyFacadeId CurrentLevel { get; }

        internal FamilyFacadeId CurrentBuilding { get; }

        internal FamilyFacadeId LevelParameters { get; }

        internal FamilyFacadeId HeightFromLevelMark { get; }

        internal FamilyFacadeId ViewCurrentLevel { get; }

        internal FamilyFacadeId VisibleLevelsSelection { get; }

        internal FamilyFacadeId NewLevel { get; }

        internal FamilyFacadeId NewBuilding { get; }

        internal FamilyFacadeId BindingDisplay { get; }

        internal FamilyFacadeId NewLevelParameters { get; }

        internal FamilyFacadeId HeightFromLevel { get; }
    }
}
