/*
 * Plans how old building and level filters, view templates and nested field ids are rewritten onto
 * construction families, and classifies products by their families, all against a DispatchProxy
 * fake. The fake schema and field id provider give each facade type one stable id and each
 * property the name "Type.Property". That is why expected ids built with Facade and Field compare
 * equal to what the planner produces. Each filter plan takes the replacements, the family,
 * property and referenced object filters, and a builder that collects fields left without a
 * replacement.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Eldeza.Constructions.OldLevelsConversion;
using Eldeza.Constructions.OldLevelsConversion.Filters;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using static Eldeza.Constructions.OldLevelsConversion.Filters.OldBuildingAndLevelFilters;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.Constructions.OldLevelsConversion: old buildings and levels planned for conversion to constructions (view template filters,
/// nested field ids, the kind of a product). The schema and the field id provider, whose
/// implementations are not in the build, answer each family's id and each property's name.
/// </summary>
public sealed class OldLevelsConversionTests
{
    /// <summary>
    /// Shared by every test. Both fakes hold no values, so they can answer only the calls
    /// Fake.Invoke handles by name.
    /// </summary>
    private static readonly OldBuildingAndLevelFieldReplacements Replacements =
        new(Fake.Of<IConcurrentFamilyFacadeSchema>(), Fake.Of<IConcurrentFamilyFacadeFieldIdProvider>());

    /// <summary>
    /// The location at any level, level 0, that the lifted building filters and the rewritten
    /// building name are expected to take.
    /// </summary>
    private static readonly FamilyLocationInHierarchy AnyLevel = new(FamilyLocation.AnyLevel, 0);

    [Fact]
    public void A_view_template_filtering_by_the_objects_level_name_is_planned_onto_the_level_construction()
    {
        // A current level filter under one instance filter, and an ILevel filter under another
        // instance filter. A referenced object filter ties that second instance filter to the
        // level property.
        FamilyId instanceFilter = NewId(), onLevel = NewId(), level = NewId(), levelFilter = NewId(), byLevel = NewId(), name = NewId();

        var plan = OldBuildingAndLevelViewTemplateRewriting.Plan(
            Replacements,
            new[] { ViewFamilyFilter(onLevel, instanceFilter, Facade<IProductCurrentLevel>()), ViewFamilyFilter(levelFilter, byLevel, Facade<ILevel>()) },
            new[] { ViewPropertyFilter(level, onLevel, Field<IProductCurrentLevel>("LevelId")), ViewPropertyFilter(name, levelFilter, Field<ILevel>("LevelName")) },
            new[] { Fake.Of<IDwgViewTemplateFilterByReferencedObject>(("FamilyId", byLevel), ("FilterByPropertyId", level)) });

        // The current level filter becomes a construction binding filter and the level filter
        // becomes a new level filter, each keeping its own id.
        Assert.Equal(new[] { (onLevel, Facade<IConstructionBindingDisplay>()), (levelFilter, Facade<INewLevel>()) }, plan.Filters.ReplacedFamilyFilters.AsReadOnly().Select(f => (f.Id, f.FacadeId)));
        // LevelId turns into ConstructionId and LevelName into Name, under the same filter ids.
        // Since both are mapped, nothing is reported as not rewritten.
        Assert.Equal(new[] { (level, Field<IConstructionBindingDisplay>("ConstructionId")), (name, Field<INewLevel>("Name")) }, plan.Filters.ReplacedPropertyFilters.AsReadOnly().Select(p => (p.Id, p.PropertyId)));
        Assert.True(plan.NotRewrittenFields.IsEmpty);
    }

    [Fact]
    public void The_current_building_under_the_current_level_is_lifted_and_its_building_filters_take_its_place()
    {
        // The level objects carry a current building selection at serial 1, between two other
        // filters. The BuildingId filter it owns is what the building objects' referenced object
        // filter points at.
        FamilyId levelObjects = NewId(), onLevel = NewId(), level = NewId(), first = NewId(), current = NewId(), building = NewId(),
            buildingObjects = NewId(), oldBuilding = NewId(), other = NewId(), last = NewId();
        var facade = new FamilyFacadeId(Guid.NewGuid());

        var plan = OldBuildingAndLevelFilters.Plan(
            Replacements,
            new FamilyFilter[]
            {
                new(onLevel, NewId(), Facade<IProductCurrentLevel>(), FilterByFamilyCondition.Contains, FamilyLocationInHierarchy.Self, 0),
                new(first, levelObjects, facade, FilterByFamilyCondition.Contains, FamilyLocationInHierarchy.Self, 0),
                new(current, levelObjects, Facade<ICurrentBuildingSelection>(), FilterByFamilyCondition.Contains, FamilyLocationInHierarchy.Self, 1),
                new(last, levelObjects, facade, FilterByFamilyCondition.Contains, FamilyLocationInHierarchy.Self, 2),
                new(oldBuilding, buildingObjects, Facade<IBuilding>(), FilterByFamilyCondition.Contains, FamilyLocationInHierarchy.Self, 0),
                new(other, buildingObjects, facade, FilterByFamilyCondition.Contains, AnyLevel, 1),
            },
            new PropertyFilter[] { new(level, onLevel, Field<IProductCurrentLevel>("LevelId"), false), new(building, current, Field<ICurrentBuildingSelection>("BuildingId"), false) },
            new ReferencedObjectFilter[] { new(levelObjects, level), new(buildingObjects, building) },
            ConstantList.CreateBuilder<OldFamilyField>());

        // The selection, its BuildingId filter and the referenced object filter on buildingObjects
        // are all removed, and the building's own filters move into levelObjects instead.
        Assert.Equal(new[] { current }, plan.RemovedFamilyFilters.AsReadOnly());
        Assert.Equal(new[] { building }, plan.RemovedPropertyFilters.AsReadOnly());
        Assert.Equal(new[] { buildingObjects }, plan.RemovedReferencedObjectFilters.AsReadOnly());
        // The two building filters take serials 1 and 2 where the selection stood, which pushes
        // last from 2 to 3. oldBuilding goes to any level, and other moves from any level to
        // parent at any level. first keeps serial 0 and is not listed.
        Assert.Equal(
            new OldBuildingAndLevelFiltersRewriting.PlacedFamilyFilter[]
            {
                new(oldBuilding, levelObjects, AnyLevel, 1),
                new(other, levelObjects, new FamilyLocationInHierarchy(FamilyLocation.ParentAnyLevel, 0), 2),
                new(last, levelObjects, FamilyLocationInHierarchy.Self, 3),
            },
            plan.PlacedFamilyFilters.AsReadOnly());
        // Only onLevel and oldBuilding get a new family; the other placed filters keep theirs.
        Assert.Equal(new[] { onLevel, oldBuilding }, plan.ReplacedFamilyFilters.AsReadOnly().Select(f => f.Id));
    }

    [Fact]
    public void A_family_filter_with_a_property_that_has_no_replacement_stays_and_the_property_is_reported()
    {
        // The builder the planner appends fields without a replacement to.
        FamilyId levelFilter = NewId();
        var notRewritten = ConstantList.CreateBuilder<OldFamilyField>();

        var plan = OldBuildingAndLevelFilters.Plan(
            Replacements,
            new FamilyFilter[] { new(levelFilter, NewId(), Facade<ILevel>(), FilterByFamilyCondition.Contains, FamilyLocationInHierarchy.Self, 0) },
            new PropertyFilter[] { new(NewId(), levelFilter, Field<ILevel>("LevelName"), false), new(NewId(), levelFilter, Field<ILevel>("Elevation"), false) },
            Array.Empty<ReferencedObjectFilter>(),
            notRewritten);

        // Elevation has no replacement, so the whole ILevel filter stays as it is and the plan is
        // empty. LevelName, which does have a replacement, is not reported.
        Assert.True(plan.IsEmpty);
        Assert.Equal(new[] { new OldFamilyField(Facade<ILevel>(), Field<ILevel>("Elevation")) }, notRewritten.MoveToConstant().AsReadOnly());
    }

    [Fact]
    public void An_objects_current_building_name_is_read_through_the_construction_binding()
    {
        // A chain of a single step that reads BuildingId of the current building selection on the
        // object itself.
        var chain = new NestedFamilyFieldIdInHierarchy(new FamilyFieldIdInHierarchy(Facade<ICurrentBuildingSelection>(), Field<ICurrentBuildingSelection>("BuildingId"), FamilyLocationInHierarchy.Self));

        Assert.True(OldBuildingAndLevelNestedFieldIdRewriter.TryRewrite(Replacements, chain, startsAtLevel: false, out var rewritten, out _));
        // The one step becomes two: first the object's construction binding with ConstructionId,
        // then the Name field on the building facade at any level.
        Assert.Equal(
            new[] { (Facade<IConstructionBindingDisplay>(), Field<IConstructionBindingDisplay>("ConstructionId"), FamilyLocationInHierarchy.Self), (Facade<INewBuilding>(), Field<INewLevel>("Name"), AnyLevel) },
            rewritten.Select(f => (f.FacadeId, f.FieldId, f.FamilyLocation)));
    }

    [Fact]
    public void A_product_is_an_old_building_before_a_level_and_a_construction_before_both()
    {
        // A product with ILevel and IBuilding is an old building, one with ILevel and INewLevel is
        // a new construction, and ILevel with an unrelated family is neither.
        Assert.Equal(OldOrNewConstructionKind.OldBuilding, OldOrNewConstructionKinds.GetKind(Product(typeof(ILevel), typeof(IBuilding))));
        Assert.Equal(OldOrNewConstructionKind.NewConstruction, OldOrNewConstructionKinds.GetKind(Product(typeof(ILevel), typeof(INewLevel))));
        Assert.Equal(OldOrNewConstructionKind.None, OldOrNewConstructionKinds.GetKind(Product(typeof(ILevel), typeof(ILeaderTemplate))));
    }

    /// <summary>
    /// Each id gets both a fresh model and a fresh object.
    /// </summary>
    private static FamilyId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    /// <summary>
    /// Returns one id per type for the life of the process, the same id the fake schema answers.
    /// </summary>
    private static FamilyFacadeId Facade<T>() => Fake.FacadeOf(typeof(T));

    /// <summary>
    /// Uses the same "Type.Property" form the fake field id provider builds from its lambda.
    /// </summary>
    private static DataValueFieldId Field<T>(string property) => new(typeof(T).Name + "." + property);

    /// <summary>
    /// The fake answers ContainsPredefinedFamilies from this list of types.
    /// </summary>
    private static IReadOnlyProduct Product(params Type[] families) => Fake.Of<IReadOnlyProduct>(("Families", families));

    /// <summary>
    /// Every other part of the view filter is fixed: Contains, on the object itself, level 0,
    /// serial 0.
    /// </summary>
    private static IDwgViewTemplateFamilyFilter ViewFamilyFilter(FamilyId id, FamilyId owner, FamilyFacadeId facade) =>
        Fake.Of<IDwgViewTemplateFamilyFilter>(("FamilyId", id), ("OwningInstanceFilterId", owner.AsUntyped()), ("SelectedFamilyFacadeId", facade),
            ("FamilyCondition", FilterByFamilyCondition.Contains), ("FamilyLocation", FamilyLocation.Self), ("FamilyLocationLevel", 0u), ("SerialNumberInInstanceFilter", 0));

    /// <summary>
    /// A property filter with no conditions.
    /// </summary>
    private static IDwgViewTemplatePropertyFilter ViewPropertyFilter(FamilyId id, FamilyId owner, DataValueFieldId property) =>
        Fake.Of<IDwgViewTemplatePropertyFilter>(("FamilyId", id), ("OwningFamilyFilterId", owner.AsUntyped()), ("PropertyId", property),
            ("PropertyFilterConditions", Array.Empty<PropertyFilterCondition>()));

    /// <summary>
    /// Answers property getters from its values; as the schema, a family id per facade type; as the
    /// field id provider, the facade's and property's names; as a product, whether it holds a family
    /// of the asked type.
    /// </summary>
    public class Fake : DispatchProxy
    {
        /// <summary>
        /// Static, so a type keeps the same id across fakes and tests in the process.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, FamilyFacadeId> FacadeIds = new();

        /// <summary>
        /// Property values by name, filled by Of before the fake is handed out.
        /// </summary>
        private readonly Dictionary<string, object?> _values = new();

        public static FamilyFacadeId FacadeOf(Type type) => FacadeIds.GetOrAdd(type, _ => new FamilyFacadeId(Guid.NewGuid()));

        public static T Of<T>(params (string Name, object? Value)[] values)
        {
            // DispatchProxy.Create builds a proxy type that derives from Fake and implements T,
            // which is why the cast back to Fake works. T must be an interface.
            var fake = Create<T, Fake>()!;
            foreach (var (name, value) in values)
            {
                ((Fake)(object)fake)._values[name] = value;
            }

            return fake;
        }

        /// <summary>
        /// Any other method's value is looked up by its name minus the first four characters (the
        /// "get_" of a getter), and a name never set throws KeyNotFoundException.
        /// FromPredefinedFacade expects a lambda whose body is a member access: with generic
        /// argument ILevel and body x.LevelName it yields "ILevel.LevelName".
        /// ContainsPredefinedFamilies is true when any listed type is assignable to the generic
        /// argument, so a derived family type also counts.
        /// </summary>
        protected override object? Invoke(MethodInfo? method, object?[]? args) => method!.Name switch
        {
            "GetPredefinedFamilyDescription" => Of<IPredefinedFamilyDescription>(("FacadeId", FacadeOf((Type)args![0]!))),
            "FromPredefinedFacade" => new DataValueFieldId(method.GetGenericArguments()[0].Name + "." + ((MemberExpression)((LambdaExpression)args![0]!).Body).Member.Name),
            "ContainsPredefinedFamilies" => ((Type[])_values["Families"]!).Any(method.GetGenericArguments()[0].IsAssignableFrom),
            _ => _values[method.Name[4..]],
        };
    }
}
