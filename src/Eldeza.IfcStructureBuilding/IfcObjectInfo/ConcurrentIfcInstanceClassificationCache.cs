/*
 * Serves classification and discipline lookups for one project lifetime scope. A classification
 * comes from a fixed static table of IFC entity type names. A discipline is computed lazily for
 * each classification by reading the DefaultDisciplineAttribute on the matching Classification
 * enum member through reflection. The result is then kept in a concurrent dictionary, so the
 * reflection runs only for classifications not cached yet. The container attribute gives one
 * instance per matching project scope, so every caller in that scope shares the discipline cache.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ObjectsClassification;
using NonBlocking;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
#pragma warning disable 1591

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

/// <inheritdoc />
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcInstanceClassificationCache : IConcurrentIfcInstanceClassificationCache
{
    /// <summary>
    /// Holds at most one entry per Classification value ever requested, and entries are never
    /// removed.
    /// </summary>
    private readonly ConcurrentDictionary<Classification, Discipline> _disciplinesCache = new();

    /// <summary>
    /// Maps IFC entity type names to classifications by exact, case-sensitive match. StandardCase
    /// and ElementedCase subtypes map like their base type, and IfcStair maps to Stair while
    /// IfcStairFlight maps to StairFlight.
    /// </summary>
    [Localizable(false)]
    private static readonly IReadOnlyDictionary<string, Classification> ClassificationDictionary =
        new Dictionary<string, Classification>
        {
            {"IfcDoor", Classification.Door},
            {"IfcDoorStandardCase", Classification.Door},
            {"IfcBeam", Classification.Beam},
            {"IfcBeamStandardCase", Classification.Beam},
            {"IfcFooting", Classification.Footing},
            {"IfcRoof", Classification.Roof},
            {"IfcSlab", Classification.Slab},
            {"IfcSlabElementedCase", Classification.Slab},
            {"IfcSlabStandardCase", Classification.Slab},
            {"IfcStairFlight", Classification.StairFlight},
            {"IfcStair", Classification.Stair},
            {"IfcWall", Classification.Wall},
            {"IfcWallElementedCase", Classification.Wall},
            {"IfcWallStandardCase", Classification.Wall},
            {"IfcWindow", Classification.Window},
            {"IfcWindowStandardCase", Classification.Window},
            {"IfcBuilding", Classification.Building},
            {"IfcBuildingStorey", Classification.BuildingStorey},
            {"IfcFurnishingElement", Classification.Furnishing},
            {"IfcFurniture", Classification.Furnishing},
            {"IfcSystemFurnitureElement", Classification.Furnishing},
            {"IfcOpeningElement", Classification.Opening},
            {"IfcOpeningStandardCase", Classification.Opening},
            {"IfcSpace", Classification.Space},
            {"IfcRailing", Classification.Railing},
            {"IfcSite", Classification.Site},
            {"IfcBuildingElementProxy", Classification.BuildingElement},
            {"IfcColumn", Classification.Column},
        };

    /// <inheritdoc />
    public Classification GetClassificationOrDefault(string objectType)
    {
        // A null type name throws here instead of being looked up.
        Guard.ThrowIf.Argument.IsNull(objectType);
        // Type names that are not listed, such as a misspelled or lowercase name, give Other
        // rather than throwing.
        return ClassificationDictionary.GetValueOrDefault(objectType, Classification.Other);
    }

    /// <inheritdoc />
    public Discipline GetOrAddDiscipline(Classification classification)
    {
        // CreateDiscipline depends only on its argument, so if it runs more than once for the same
        // key, every result is equal.
        return _disciplinesCache.GetOrAdd(classification, CreateDiscipline);
    }

    private static Discipline CreateDiscipline(Classification classification)
    {
        // The enum value's name is used to find its field. An undefined numeric value stringifies
        // as a number and matches no member, so First throws InvalidOperationException.
        var defaultDisciplineAttribute = typeof(Classification)
                                         .GetMember(classification.ToString())
                                         .First(m => m.DeclaringType == typeof(Classification))
                                         .GetCustomAttribute<DefaultDisciplineAttribute>();

        // A Classification member without a DefaultDisciplineAttribute throws here instead of
        // getting a default discipline.
        Guard.ThrowIf.Variable.IsNull(defaultDisciplineAttribute);

        return defaultDisciplineAttribute.Discipline;
    }
}
