/*
 * Runs ProductInstanceFilter.IsInstanceFiltered against a view whose only document filter hides
 * one level, with the instance's current level given as its family value. Each result carries a
 * decision and the family filters still undecided. A child's call takes its parent's result as
 * input, so a decided parent hands its decision down and an undecided one hands down only its
 * pending filters.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Filters;
using Eldeza.ModelsRepository.Filters.Implementation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.ModelsRepository.Filters.Implementation: a product instance shown or hidden in a view by its families, its parent's result handed down.
/// </summary>
public sealed class FiltersTests
{
    /// <summary>
    /// Two random ids, of which only HiddenLevel is listed as hidden in the view.
    /// </summary>
    private static readonly InstanceId HiddenLevel = NewId(), ShownLevel = NewId();
    private static readonly IViewDocumentFilter[] View = [new Levels([HiddenLevel])];
    private readonly ProductInstanceFilter _filter = new();

    [Fact]
    public void An_instance_on_a_hidden_level_is_denied_and_one_on_a_shown_level_allowed()
    {
        // Starts undecided, with both the level filter and the classification filter pending.
        var start = Result(FilteringByFamilyResult.NotSet, new CurrentLevelFamilyFilter(), new ClassificationFamilyFilter());

        Assert.Equal(FilteringByFamilyResult.Denied, _filter.IsInstanceFiltered([new CurrentLevel(HiddenLevel)], View, start).FilterResult);
        Assert.Equal(FilteringByFamilyResult.Allowed, _filter.IsInstanceFiltered([new CurrentLevel(ShownLevel)], View, start).FilterResult);
    }

    [Fact]
    public void An_undecided_instance_hands_on_its_undecided_filters_and_a_decided_one_its_decision()
    {
        var levelFilter = new CurrentLevelFamilyFilter();
        var start = Result(FilteringByFamilyResult.NotSet, levelFilter, new ClassificationFamilyFilter());

        // InstanceId.Empty is on neither level, so the level filter stays pending. The
        // classification filter leaves the pending list, which is why its count is 1.
        var parent = _filter.IsInstanceFiltered([new CurrentLevel(InstanceId.Empty)], View, start);
        // The child is judged from the parent's pending filters, and its hidden level denies it.
        var child = _filter.IsInstanceFiltered([new CurrentLevel(HiddenLevel)], View, parent);

        Assert.Equal((FilteringByFamilyResult.NotSet, 1), (parent.FilterResult, parent.NotSetFilters.Count));
        Assert.Same(levelFilter, parent.NotSetFilters[0]);
        Assert.Equal(FilteringByFamilyResult.Denied, child.FilterResult);
        // A shown-level instance under a denied parent is still denied, because the handed-down
        // decision wins over its own level.
        Assert.Equal(FilteringByFamilyResult.Denied, _filter.IsInstanceFiltered([new CurrentLevel(ShownLevel)], View, child).FilterResult);
    }

    private static ProductInstanceFilterResult Result(FilteringByFamilyResult result, params IFamilyFilter[] filters) =>
        new(result, ConstantList.CreateBuilder<IFamilyFilter>(filters).MoveToConstant());

    /// <summary>
    /// An id made of a random model id and a random object id.
    /// </summary>
    private static InstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    private sealed record Levels(IReadOnlyList<InstanceId>? HiddenLevelIds) : IVisibleLevelsSelection
    {
        /// <summary>
        /// Both stubs report the default family id.
        /// </summary>
        public FamilyId FamilyId => default;
    }

    private sealed record CurrentLevel(InstanceId LevelId) : IProductCurrentLevel
    {
        public FamilyId FamilyId => default;
    }
}
