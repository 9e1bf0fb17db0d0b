/*
 * Checks mesh decimation and the detail levels built from it. A builder pairs the original mesh
 * with a decimated one and gives each a precision range, and MeshDecimation takes a bound on area
 * change. Further checks cover the lookup from a size to a precision range and a file store of
 * detail levels keyed by mesh equality. Grid builds flat or uneven test meshes, and Spiky gives
 * one the builder cannot usefully simplify, so only the original is kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eldeza.Application;
using Eldeza.MeshDecimation;
using Eldeza.MeshDecimation.Comparers;
using Eldeza.MeshDecimation.Stores;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using EMesh = Eldeza.Mesh.Mesh;

namespace Eldeza.Core.Tests;

/// <summary>
/// The facts share no state; each one builds its meshes afresh through Grid, so equal calls give
/// equal meshes.
/// </summary>
public sealed class MeshDecimationTests
{
    // An n×n grid of quads over [0, 1]², two triangles each, at the heights z gives.
    private static EMesh Grid(int n, Func<int, int, double> z)
    {
        var vertices = new List<Position3D>();
        var faces = new List<int>();
        // Vertex (i, j) goes to index i·(n + 1) + j, so n = 10 gives 121 vertices.
        for (int i = 0; i <= n; i++)
            for (int j = 0; j <= n; j++)
                vertices.Add(new((1d * i / n).FromMeter(), (1d * j / n).FromMeter(), z(i, j).FromMeter()));
        for (int i = 0; i < n; i++)
            for (int j = 0; j < n; j++)
            {
                // a is the quad's corner at (i, j) and b is the corner one row on at (i + 1, j); b
                // + 1 and a + 1 are its other two corners.
                int a = i * (n + 1) + j, b = a + n + 1;
                // Splits each quad along its a to b + 1 diagonal into two triangles, so n = 10
                // gives 200 triangles.
                faces.AddRange([a, b, b + 1, a, b + 1, a + 1]);
            }
        return new EMesh(vertices, faces);
    }

    // Heights without a pattern: nearly every merge changes the area around it by more than 0.8 %.
    private static EMesh Spiky() => Grid(6, (i, j) => (i * i + 3 * j) % 5 * 0.1);

    /// <summary>
    /// The box over all vertices, used to check that decimation keeps the mesh's extent.
    /// </summary>
    private static BoundingBox3D Box(EMesh mesh) => BoundingBox3D.Create(mesh.Vertices);

    /// <summary>
    /// The builder every fact uses, paired with the default precision range calculator.
    /// </summary>
    private static IConcurrentDetailLevelsBuilder Builder() =>
        new ConcurrentDetailLevelsBuilder(new ConcurrentPrecisionRangeCalculator());

    [Fact]
    public void GenerateDetailLevels_AddsACoarserLevelWithFewerTrianglesInTheSameBounds()
    {
        EMesh mesh = Grid(10, (_, _) => 0d);

        var levels = Builder().GenerateDetailLevels(mesh);

        Assert.Equal(2, levels.Count);
        Assert.Same(mesh, levels[0].Mesh);
        EMesh decimated = levels[1].Mesh;
        // At most 60 % of the original faces may remain.
        Assert.True(decimated.Faces.Count <= mesh.Faces.Count * 0.6);
        Assert.Equal(Box(mesh), Box(decimated));
        // The decimated level sits at a coarser precision range than the original.
        Assert.True(levels[1].PrecisionRange.CompareTo(levels[0].PrecisionRange) > 0);
    }

    [Fact]
    public void GenerateDetailLevels_KeepsOnlyTheOriginalAtTheCoarserRangeWhenMergesChangeTheAreaTooMuch()
    {
        EMesh mesh = Spiky();

        var levels = Builder().GenerateDetailLevels(mesh);

        // Only the original survives, as a single level.
        Assert.Equal(1, levels.Count);
        Assert.Same(mesh, levels[0].Mesh);
        // That level takes the simplified graphic range computed from the mesh's box.
        Assert.Equal(new ConcurrentPrecisionRangeCalculator().GetSimplifiedGraphicRange(Box(mesh)), levels[0].PrecisionRange);
    }

    [Fact]
    public void Decimate_RemovesMoreTrianglesUnderALargerAreaChangeBound()
    {
        EMesh mesh = Spiky();

        // A bound of 1 lets more merges through than 0.008 does, so it leaves fewer faces.
        Assert.True(new MeshDecimation.MeshDecimation(1d).Decimate(mesh).Faces.Count
            < new MeshDecimation.MeshDecimation(0.008).Decimate(mesh).Faces.Count);
        // 1.5 lies outside the accepted bound, so the constructor throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => new MeshDecimation.MeshDecimation(1.5));
    }

    [Fact]
    public void GenerateDetailLevels_GivesTwoEmptyLevelsForAMeshWithoutFaces()
    {
        // Even a mesh with no faces gets both levels, and each of them is empty.
        var levels = Builder().GenerateDetailLevels(EMesh.Empty);

        Assert.Equal(2, levels.Count);
        Assert.Empty(levels[0].Mesh.Faces);
        Assert.Empty(levels[1].Mesh.Faces);
    }

    [Fact]
    public void GetRange_GoesFromTheFinestRangeAtZeroToTheCoarsestAndRejectsNegatives()
    {
        // A size of zero maps to the finest range, and 100 m maps to the coarsest.
        Assert.Equal(PrecisionRange.MinRange, PrecisionRangesHolder.GetRange(Meter.Zero));
        Assert.Equal(PrecisionRange.MaxRange, PrecisionRangesHolder.GetRange(100d.FromMeter()));
        // Larger sizes give coarser ranges, so 1 cm ranks above 1 mm.
        Assert.True(PrecisionRangesHolder.GetRange(0.01.FromMeter()).CompareTo(PrecisionRangesHolder.GetRange(0.001.FromMeter())) > 0);
        // A negative size throws; the exact exception type is left open.
        Assert.ThrowsAny<Exception>(() => PrecisionRangesHolder.GetRange((-1d).FromMeter()));
    }

    [Fact]
    public void Storage_GivesBackTheStoredLevelsOfAnEqualMeshAndMissesATruncatedFile()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // Files go under the folder passed as LocalAppDataFolder, and stored meshes are matched
        // with the deterministic equality comparer.
        var storage = new MeshDetailLevelsFileStorage(new AppInfo(folder), new DeterministicMeshEqualityComparer());
        EMesh mesh = Grid(2, (i, _) => i);
        var levels = Builder().GenerateDetailLevels(mesh);

        storage.SetDetailLevels(mesh, levels);

        // A freshly built mesh that is equal to the stored one finds the stored levels, so the
        // lookup goes by mesh equality rather than by reference.
        Assert.True(storage.TryGetDetailLevels(Grid(2, (i, _) => i), out var stored));
        Assert.Equal(Flat(levels), Flat(stored));
        // The levels end up in exactly one .value file.
        string file = Directory.GetFiles(folder, "*.value", SearchOption.AllDirectories).Single();
        // Keeps only the first 20 bytes, so the file can no longer be read in full.
        File.WriteAllBytes(file, File.ReadAllBytes(file)[..20]);
        Assert.False(storage.TryGetDetailLevels(mesh, out _));
        // The file that failed to read is deleted, and the lookup misses.
        Assert.False(File.Exists(file));
    }

    /// <summary>
    /// Flattens each level's range, vertices and faces into text, so two lists of levels can be
    /// compared as strings.
    /// </summary>
    private static string Flat(ConstantList<DetailLevel> levels) => string.Join(";", Enumerable.Range(0, levels.Count)
        .Select(i => $"{levels[i].PrecisionRange}:{string.Join(",", levels[i].Mesh.Vertices)}:{string.Join(",", levels[i].Mesh.Faces)}"));

    /// <summary>
    /// Application info whose local and common settings folders both point to the temporary
    /// directory; the product fields are fixed strings.
    /// </summary>
    private sealed record AppInfo(string LocalAppDataFolder) : IApplicationInformation
    {
        public string ProductName => "Eldeza";
        public string ProductVersion => "1";
        public string BranchVersion => "1";
        public string GetCommonSettingsFolder() => LocalAppDataFolder;
    }
}
