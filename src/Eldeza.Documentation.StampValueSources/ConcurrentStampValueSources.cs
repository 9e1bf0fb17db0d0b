/*
 * Builds the list of stamp value sources once, at construction, and later turns a facade's visible
 * property values into text keyed by field id. Sources are built for four owner kinds in order:
 * sheet, set, project, stamp. For each owner, the schema returns the facade ids under a base type
 * and their property descriptions. Each visible property becomes a source whose label joins the
 * localized owner name and the property name, and it also includes the category when the name is
 * not unique. ReadTexts uses the schema to get the facade's properties and the expression
 * evaluator to turn each value into a string.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Documentation.StampValueSources.Resources;
using Eldeza.ExpressionEvaluator;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Documentation.StampValueSources;

/// <exclude />
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentStampValueSources : IConcurrentStampValueSources
{
    /// <summary>
    /// The expression text passed to the evaluator for every value, together with exactly one
    /// parameter.
    /// </summary>
    private const string ValueTextExpression = "{0}";

    /// <summary>
    /// A static converter shared by all instances. It turns the owner enum into the localized owner
    /// name used in labels.
    /// </summary>
    private static readonly ConcurrentLocalizedEnumConverter<StampMarkerOwner> OwnerConverter =
        new ConcurrentLocalizedEnumConverter<StampMarkerOwner>();

    private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;
    private readonly IConcurrentExpressionEvaluator _expressionEvaluator;

    public ConcurrentStampValueSources(
        IConcurrentFamilyFacadeSchema familyFacadeSchema,
        IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        IConcurrentExpressionEvaluator expressionEvaluator)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, "familyFacadeSchema");
        // The field id provider is used only while building the sources and is not stored.
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, "familyFacadeFieldIdProvider");
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator, "expressionEvaluator");

        _familyFacadeSchema = familyFacadeSchema;
        _expressionEvaluator = expressionEvaluator;

        // This must come after _familyFacadeSchema is assigned, because AddSources reads it. The
        // list is computed once and the same instance is returned on every access.
        AssignableSources = CreateAssignableSources(familyFacadeFieldIdProvider);
    }

    public ConstantList<StampValueSource> AssignableSources { get; }

    public ConstantDictionary<DataValueFieldId, string> ReadTexts(IPredefinedFamilyFacade facade)
    {
        Guard.ThrowIf.Argument.IsNull(facade, "facade");

        // The description is chosen by the facade's own reported type, so each kind of facade
        // yields its own set of keys.
        var description = _familyFacadeSchema.GetPredefinedFamilyDescription(facade.GetPredefinedFamilyFacadeType());
        var builder = ConstantDictionary.CreateBuilder<DataValueFieldId, string>();
        foreach (var property in description.PredefinedProperties)
        {
            // This uses the same visibility filter as AddSources, so hidden properties give
            // neither a source nor a text.
            if (property.EditMode.IsVisible())
            {
                // The value is read through reflection and may be null. It is evaluated together
                // with the property's declared type, not the runtime type of the value.
                var value = property.PropertyInfo.GetValue(facade);
                var text = EvaluateText(value, property.PropertyInfo.PropertyType);
                builder.Add(property.PropertyId, text);
            }
        }

        return builder.MoveToConstant();
    }

    private ConstantList<StampValueSource> CreateAssignableSources(
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        // An empty map means that set, project and stamp properties are always named by their
        // description's Name.
        var commonNames = ConstantDictionary<DataValueFieldId, string>.Empty;
        var builder = ConstantList.CreateBuilder<StampValueSource>();
        // The order of these calls sets the order of the resulting list: all sheet sources first,
        // then set, project and stamp.
        AddSources(
            builder,
            StampMarkerOwner.DocumentationSheet,
            typeof(IDocumentationSheet),
            commonNames: CreateSheetFieldCommonNames(fieldIdProvider));

        AddSources(
            builder,
            StampMarkerOwner.DocumentationSet,
            typeof(IDocumentationSet),
            commonNames: commonNames);

        AddSources(
            builder,
            StampMarkerOwner.DocumentationProject,
            typeof(IDocumentationProject),
            commonNames: commonNames);

        AddSources(
            builder,
            owner: StampMarkerOwner.Stamp,
            ownerBaseType: typeof(IStamp),
            commonNames: commonNames);

        return builder.MoveToConstant();
    }

    private static ConstantDictionary<DataValueFieldId, string> CreateSheetFieldCommonNames(
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        var builder = ConstantDictionary.CreateBuilder<DataValueFieldId, string>();
        // Keys are the field ids of IMainSetSheet properties. A sheet property with a matching id
        // takes this localized name instead of its description name.
        builder.Add(
            fieldIdProvider.FromPredefinedFacade<IMainSetSheet, string>(s => s.Designation),
            Strings.SetOrDocumentDesignation);

        builder.Add(
            fieldIdProvider.FromPredefinedFacade<IMainSetSheet, string>(s => s.Title),
            Strings.SheetOrDocumentTitle);

        builder.Add(
            fieldIdProvider.FromPredefinedFacade<IMainSetSheet, string>(s => s.Number),
            Strings.MainSetSheetOrDocumentNumber);

        builder.Add(
            fieldIdProvider.FromPredefinedFacade<IMainSetSheet, string>(s => s.Note),
            Strings.SheetOrDocumentNote);

        builder.Add(
            fieldIdProvider.FromPredefinedFacade<IMainSetSheet, string>(s => s.StampSheetCount),
            Strings.SetOrDocumentSheetCount);

        return builder.MoveToConstant();
    }

    private void AddSources(
        ConstantList<StampValueSource>.Builder assignableSources,
        StampMarkerOwner owner,
        Type ownerBaseType,
        ConstantDictionary<DataValueFieldId, string> commonNames)
    {
        var allProperties = new List<IPredefinedFamilyPropertyDescription>();
        // Several facades under one base type can share a property. Tracking ids keeps only the
        // first occurrence, so each field id appears once per owner.
        var addedPropertyIds = new HashSet<DataValueFieldId>();
        var foundNames = new HashSet<string>(StringComparer.Ordinal);
        var ambiguousNames = new HashSet<string>(StringComparer.Ordinal);
        var facadeIds = _familyFacadeSchema.GetFacadeIdsByBaseType(ownerBaseType);
        foreach (var facadeId in facadeIds)
        {
            var description = _familyFacadeSchema.GetPredefinedFamilyDescription(facadeId);
            foreach (var property in description.PredefinedProperties)
            {
                if (property.EditMode.IsVisible()
                    && addedPropertyIds.Add(property.PropertyId))
                {
                    allProperties.Add(property);
                    var name = GetName(property, commonNames);
                    // A name seen a second time is marked ambiguous. For example, two distinct
                    // properties both named Title from different facades are both labeled with
                    // their category.
                    if (!foundNames.Add(name))
                    {
                        ambiguousNames.Add(name);
                    }
                }
            }
        }

        // The owner name is resolved once for all of this owner's labels.
        var ownerName = OwnerConverter.Convert(owner);
        foreach (var availableProperty in allProperties)
        {
            // The name is recomputed with the same lookup used above, so it matches the entries in
            // the ambiguous set.
            var name = GetName(availableProperty, commonNames);
            // For example, with owner name Sheet and property Title, the label is "Sheet: Title".
            // If Title is ambiguous and its category is Main, the label is "Sheet: Main: Title".
            var label = ambiguousNames.Contains(name)
                ? CreateLabel(ownerName, availableProperty.CategoryName, name)
                : CreateLabel(ownerName, name);

            assignableSources.Add(
                new StampValueSource(owner, availableProperty.PropertyId, label));
        }
    }

    private static string GetName(
        IPredefinedFamilyPropertyDescription property,
        ConstantDictionary<DataValueFieldId, string> commonNames)
    {
        // A common name, when present for this field id, overrides the property's own name.
        return commonNames.TryGetValue(property.PropertyId, out var result)
            ? result
            : property.Name;
    }

    /// <summary>
    /// Only the format is marked non-localizable. The owner, category and property parts passed in
    /// are already localized.
    /// </summary>
    [Localizable(false)]
    private static string CreateLabel(string ownerName, string propertyName) =>
        $"{ownerName}: {propertyName}";

    [Localizable(false)]
    private static string CreateLabel(string ownerName, string categoryName, string propertyName) =>
        $"{ownerName}: {categoryName}: {propertyName}";

    private string EvaluateText(object value, Type valueType)
    {
        // Capacity is one because exactly one parameter, the property value, is supplied.
        var parameters = new ExpressionParameters.Builder(1);
        parameters.Add(value, valueType);

        var evaluationContent = new ExpressionEvaluationContext(parameters.MoveToExpressionParameters());
        // When evaluation reports failure, a localized placeholder is returned instead of
        // throwing, so one bad value does not stop ReadTexts.
        if (_expressionEvaluator.TryEvaluate(ValueTextExpression, evaluationContent, typeof(string), out var result))
        {
            return (string)result;
        }

        return Strings.FailedToCalculateValue;
    }
}
