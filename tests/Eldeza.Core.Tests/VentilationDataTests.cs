/*
 * Checks the ventilation family declarations by reflection over the assembly that holds
 * IAirConsumption, and checks the fixtures facade comparer on a local record. The reflection test
 * reads attributes only. The equality test uses Graph to build one-point pressure-loss graphs that
 * differ only in their pressure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.ModelsRepository.VentilationData: the ventilation families as the repository reads their declarations, and the equality of their facades.
/// </summary>
public sealed class VentilationDataTests
{
    [Fact]
    public void Every_ventilation_family_has_its_own_id_and_each_of_its_properties_its_own_property_id()
    {
        // Families are the types in the namespace of IAirConsumption that carry
        // PredefinedFamilyAttribute; other types in the assembly are not checked.
        var families = typeof(IAirConsumption).Assembly.GetTypes()
            .Where(t => t.Namespace == typeof(IAirConsumption).Namespace && t.IsDefined(typeof(PredefinedFamilyAttribute)))
            .ToList();

        // Counting distinct facade ids instead of types means two families sharing an id fail the
        // test, as well as a family added or removed; 17 are expected.
        Assert.Equal(17, families.Select(t => t.GetCustomAttribute<PredefinedFamilyAttribute>()!.FacadeId).Distinct().Count());
        foreach (Type family in families)
        {
            // Every public property of a family must carry FamilyPropertyAttribute, because a
            // missing attribute gives null and reading PropertyId from it throws.
            var ids = family.GetProperties().Select(p => p.GetCustomAttribute<FamilyPropertyAttribute>()!.PropertyId).ToList();
            Assert.Equal(ids.Count, ids.Distinct().Count());
        }
    }

    [Fact]
    public void Fixtures_are_equal_by_their_values_and_their_pressure_loss_graphs_by_content()
    {
        var fixtures = new Fixtures(Distance.Zero, Graph(Pascal.Epsilon));

        Assert.True(FixturesVentilationEquipmentEqualityComparer.Equals(fixtures, new Fixtures(Distance.Zero, Graph(Pascal.Epsilon))));
        Assert.False(FixturesVentilationEquipmentEqualityComparer.Equals(fixtures, new Fixtures(Distance.Zero, Graph(Pascal.Zero))));
    }

    private static IReadOnlyList<VolumetricFlowPressurePair> Graph(Pascal pascal)
    {
        // The bool from TryCreate is ignored, so the graph holds whatever pressure the out
        // parameter receives; the test relies on Epsilon and Zero giving different pressures.
        Pressure.TryCreate(pascal, out Pressure pressure);
        return [new VolumetricFlowPressurePair(VolumetricFlow.Default, pressure)];
    }

    /// <summary>
    /// FamilyId and Transformation are constant, so only Length and the graph can make two
    /// instances differ.
    /// </summary>
    private sealed record Fixtures(Distance Length, IReadOnlyList<VolumetricFlowPressurePair> PressureLossOnVolumetricFlowDependence)
        : IFixturesVentilationEquipment
    {
        public FamilyId FamilyId => default;
        public TransformationMatrix Transformation => TransformationMatrix.Identity;
    }
}
