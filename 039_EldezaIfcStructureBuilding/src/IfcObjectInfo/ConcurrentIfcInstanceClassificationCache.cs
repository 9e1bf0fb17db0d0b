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
    /// Disciplines are derived by reflection, so each is cached per classification for the project
    /// lifetime scope.
    /// </summary>
    private readonly ConcurrentDictionary<Classification, Discipline> _disciplinesCache = new();

    /// <summary>
    /// Maps IFC entity type names to classifications by exact, case-sensitive match. StandardCase
    /// and ElementedCase subtypes map like their base type, and IfcStair maps to Assembly while
    /// IfcStairFlight maps to Stair.
    /// </summary>
    [Localizable(false)]
    private static readonly IReadOnlyDictionary<string, Classification> ClassificationDictionary =
        new Dictionary<string, Classification>
        {
            {"IfcDoor", Classification.Doors},
            {"IfcDoorStandardCase", Classification.Doors},
            {"IfcBeam", Classification.Beams},
            {"IfcBeamStandardCase", Classification.Beams},
            {"IfcFooting", Classification.Footings},
            {"IfcRoof", Classification.Roofs},
            {"IfcSlab", Classification.Slabs},
            {"IfcSlabElementedCase", Classification.Slabs},
            {"IfcSlabStandardCase", Classification.Slabs},
            {"IfcStairFlight", Classification.Stair},
            {"IfcStair", Classification.Assembly},
            {"IfcWall", Classification.Walls},
            {"IfcWallElementedCase", Classification.Walls},
            {"IfcWallStandardCase", Classification.Walls},
            {"IfcWindow", Classification.Windows},
            {"IfcWindowStandardCase", Classification.Windows},
            {"IfcBuilding", Classification.Building},
            {"IfcBuildingStorey", Classification.Level},
            {"IfcFurnishingElement", Classification.Furniture},
            {"IfcFurniture", Classification.Furniture},
            {"IfcSystemFurnitureElement", Classification.Furniture},
            {"IfcOpeningElement", Classification.Openings},
            {"IfcOpeningStandardCase", Classification.Openings},
            {"IfcSpace", Classification.Rooms},
            {"IfcRailing", Classification.Railings},
            {"IfcSite", Classification.Site},
            {"IfcBuildingElementProxy", Classification.BuildingElementProxy},
            {"IfcColumn", Classification.Columns},
        };

    /// <inheritdoc />
    public Classification GetClassificationOrDefault(string objectType)
    {
        Guard.ThrowIf.Argument.IsNull(objectType);
        // Type names that are not listed, such as a misspelled or lowercase name, give Unknown
        // rather than throwing.
        return ClassificationDictionary.GetValueOrDefault(objectType, Classification.Unknown);
    }

    /// <inheritdoc />
    public Discipline GetOrAddDiscipline(Classification classification)
    {
        // Under concurrency the factory may run more than once for the same key, but only one
        // result is stored. This is harmless because CreateDiscipline has no side effects.
        return _disciplinesCache.GetOrAdd(classification, CreateDiscipline);
    }

    private static Discipline CreateDiscipline(Classification classification)
    {
        // Reads the DefaultDiscipline attribute from the enum field with the same name. Combined
        // or undefined enum values have no such field, so First throws.
        var defaultDisciplineAttribute = typeof(Classification)
                                         .GetMember(classification.ToString())
                                         .First(m => m.DeclaringType == typeof(Classification))
                                         .GetCustomAttribute<DefaultDisciplineAttribute>();

        // Every classification that reaches here must declare the attribute, or this throws.
        Guard.ThrowIf.Variable.IsNull(defaultDisciplineAttribute);

        return defaultDisciplineAttribute.Discipline;
    }
}
