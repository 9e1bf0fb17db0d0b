/*
 * Covers copying objects onto constructions in two ways. The first test opens a real project and
 * asks its clone sources resolver to resolve one source against a destination made of fresh GUIDs,
 * expecting a refusal, while an empty source list resolves to an empty result. The other two tests
 * build a CopyConstructionsModel directly from a hand-made analysis with a single mapping group.
 * They check whether the model places the copy by itself or waits for a choice. Shift builds pure
 * x-translations with unit axes, so placements can be compared by their translation alone.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Constructions.ClientCommands.CopyConstructions;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Constructions.ClientCommands's copy of objects onto constructions: the project's clone sources resolver asks the repository to analyse a
/// paste, and the copy model places the copied objects on the constructions the analysis offers.
/// </summary>
public sealed class ConstructionsClientCommandsPartBTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_project_s_resolver_sends_the_paste_s_sources_to_the_repository_for_analysis_which_refuses_a_destination_not_in_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var resolver = new Factory<ICloneSourcesResolver>().Create(project);
        // Random model and object ids, so the destination cannot exist in the new project's
        // repository.
        var destination = new ViewId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        var sources = ConstantList.Create(new CloneSourceInfo(new ProductInstanceOrFamilyId(NewInstance()), Shift(1)));

        // Resolve runs on a thread-pool task and WaitAsync caps the wait at 30 seconds, so a hang
        // in the repository round trip fails the test instead of blocking the run.
        var refusal = await Task.Run(() => resolver.Resolve(destination.ModelId, destination, sources)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.False(refusal.TryGetValue(out _, out _));
        // An empty source list succeeds even though the destination does not exist, and yields a
        // result with zero entries.
        Assert.True(resolver.Resolve(destination.ModelId, destination, ConstantList<CloneSourceInfo>.Empty).TryGetValue(out var nothing, out _));
        Assert.Equal(0, nothing.Count);
    }

    [Fact]
    public void A_copy_is_shifted_onto_the_one_construction_its_group_can_take_and_the_source_goes_onto_it()
    {
        var source = NewInstance();
        var floor = Candidate(Shift(5), "Floor");
        // The source sits at Shift(0), the same as the group's own placement, and the only
        // candidate lies at Shift(5).
        var model = new CopyConstructionsModel(Analysis(Group(source, floor)), ConstantList.Create(new CloneSourceInfo(new ProductInstanceOrFamilyId(source), Shift(0))));

        var resolved = Assert.Single(model.BuildResolvedSources().AsReadOnly());

        Assert.False(model.RequiresChoice);
        Assert.True(resolved.Details.TryGet<ConstructionInsertionTarget>(out var target));
        // With one candidate, the copy's transform takes the candidate's placement: Shift(5) gives
        // a translation of 5 m along x.
        Assert.Equal((floor.ConstructionId, Shift(5).Translation), (target.ConstructionId, resolved.TransformBy.Translation));
    }

    [Fact]
    public void Two_constructions_neither_aligned_with_the_drawn_place_ask_the_user_and_leave_the_source_out_meanwhile()
    {
        var source = NewInstance();
        // Both candidates lie away from the source's Shift(0) placement, at 5 m and 9 m, so
        // neither is picked automatically.
        var model = new CopyConstructionsModel(Analysis(Group(source, Candidate(Shift(5), "Floor 1"), Candidate(Shift(9), "Floor 2"))),
            ConstantList.Create(new CloneSourceInfo(new ProductInstanceOrFamilyId(source), Shift(0))));

        Assert.True(model.RequiresChoice);
        // While a choice is pending, the source resolves to nothing rather than to one of the
        // candidates.
        Assert.Empty(model.BuildResolvedSources().AsReadOnly());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Wraps the single group in an analysis whose other lists are empty, whose count is zero and
    /// whose optional parts are None, so only the mapping group drives the model.
    /// </summary>
    private static ConstructionCloneSourcesAnalysis Analysis(ConstructionCloneMappingGroup group) =>
        new(ConstantList.Create(group), ConstantList<ConstructionBindingGroup>.Empty, ConstantList<ConstructionCandidate>.Empty,
            ConstantList<ConstructionCloneExcludedInstanceWithTree>.Empty, 0, ConstantList<CloneSourceObject>.Empty, ConstantList<ProductInstanceId>.Empty,
            Optional<ConstructionCloneRejectedRoots>.None, Optional<ConstructionTreeAbsence>.None, ProductInstanceId.Empty);

    /// <summary>
    /// A mapped group named like the source, with the path "Old house" / "Floor" at Shift(0),
    /// holding the one source and the given candidates in their order.
    /// </summary>
    private static ConstructionCloneMappingGroup Group(ProductInstanceId source, params ConstructionCandidate[] candidates) =>
        ConstructionCloneMappingGroup.ForMapped("Fan", ConstructionPath.CreateRoot("Old house").Append("Floor"), Shift(0),
            ConstantList.Create(CloneSourceObject.Source(source, "Fan")), candidates.ToConstantList());

    /// <summary>
    /// Each candidate gets fresh instance and product ids and a path under "House", with the given
    /// last segment and placement.
    /// </summary>
    private static ConstructionCandidate Candidate(TransformationMatrix placement, string name) =>
        new(NewInstance(), new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))),
            ConstructionPath.CreateRoot("House").Append(name), placement, false);

    private static ProductInstanceId NewInstance() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    /// <summary>
    /// Only the origin moves, x metres along X; the axes stay the unit X, Y and Z vectors.
    /// </summary>
    private static TransformationMatrix Shift(double x) =>
        new(new Position3D(ValueObjectsAccess.Meter.FromMeter(x), Meter.Zero, Meter.Zero), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));
}
