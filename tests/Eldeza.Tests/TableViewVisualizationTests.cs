/*
 * These tests cover how the table view cell mask is built from pieces made by the project
 * lifetime's creators. Each piece writes its placeholder into a TableViewMaskReferenceBuilder.
 * Counters are numbered in the order they are added, and the builder collects their ids and the
 * summation kind for the built mask. The counter converter is checked through MaskStateProvider
 * contexts over the private Mask stub, and through a context that is not a mask. Further tests
 * cover the Empty tree item pairings and the sorting order view model's move commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization;
using Eldeza.TableView.Visualization.Serialization.Dto;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView;
using Eldeza.TableView.Visualization.Substrings.Creators;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TableView.Visualization.ViewModels;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.TableView.Visualization: the table view cell mask's pieces as the project lifetime's creators make them, written into the
/// mask with the counters and summation it refers to, and a counter carried through the clipboard.
/// </summary>
public sealed class TableViewVisualizationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Names maps these two ids to "Row" and "Total"; _total is also the target mask's global
    /// counter in the clipboard test.
    /// </summary>
    private readonly InstanceId _row = NewId();
    private readonly InstanceId _total = NewId();

    [Fact]
    public async Task A_cell_mask_is_built_from_its_pieces_with_the_counters_and_summation_they_refer_to()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var names = Names();
        // The array order sets the placeholder order and numbering in the built mask.
        IMaskSubstring[] pieces =
        {
            new Factory<IMaskSubstringCreator<string, TextMaskSubstring>>().Create(project).Create("No. ", names),
            new Factory<IMaskSubstringCreator<InstanceId, CounterMaskSubstring>>().Create(project).Create(_row, names),
            new Factory<IMaskSubstringCreator<None, NewLineMaskSubstring>>().Create(project).Create(None.Value, names),
            new Factory<IMaskSubstringCreator<InstanceId, CounterMaskSubstring>>().Create(project).Create(_total, names),
            new Factory<IMaskSubstringCreator<SummationKind, SumMaskSubstring>>().Create(project).Create(SummationKind.Numeric, names),
        };
        var builder = new TableViewMaskReferenceBuilder();
        foreach (var piece in pieces)
        {
            piece.AddReferenceAndPlaceholder(builder);
        }

        var mask = builder.Build();

        // Tracing the pieces gives "No. ", then {c0} for _row, {l0} for the new line, {c1} for
        // _total and {s0} for the sum.
        Assert.Equal("No. {c0}{l0}{c1}{s0}", mask.Mask);
        Assert.Equal(new[] { _row, _total }, mask.CounterIdentifiers.AsEnumerable());
        Assert.Equal(SummationKind.Numeric, mask.SummationKind);
        // A counter piece's text is its name in brackets, so "Row" becomes "[Row]".
        Assert.Equal(new[] { "[Row]", "[Total]" }, new[] { pieces[1].Text, pieces[3].Text });
    }

    [Fact]
    public async Task A_pasted_counter_keeps_its_id_but_the_global_counter_becomes_the_target_masks_and_no_mask_gives_an_error_piece()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Out of every registered substring converter, the one whose ValueType is
        // CounterMaskSubstring is picked.
        var converter = new Factory<IReadOnlyList<IExpressionSubstringDtoConverter>>().Create(project).Single(c => c.ValueType == typeof(CounterMaskSubstring));
        // The source's global counter is a fresh id that has no name; the target's global counter
        // is _total.
        var source = new MaskStateProvider(new Mask(NewId(), Names()));
        var target = new MaskStateProvider(new Mask(_total, Names()));

        // A counter that is not global survives the round trip with the same id, the same text and
        // no error.
        var row = (CounterMaskSubstring)converter.FromDto(converter.ToDto(CounterMaskSubstring.Create("[Row]", _row), source), target);
        var global = (CounterMaskSubstringDto)converter.ToDto(CounterMaskSubstring.Create("[Global]", source.GetGlobalCounterId()), source);
        // A global counter pasted into the target takes the target's global counter id and its
        // name, "[Total]".
        var pasted = (CounterMaskSubstring)converter.FromDto(global, target);
        // When the context is not a mask state, converting the counter gives an error piece.
        var outside = converter.FromDto(global, new StateOutsideMask());

        Assert.Equal((_row, "[Row]", false), (row.CounterId, row.Text, row.HasError));
        Assert.True(global.IsGlobal);
        Assert.Equal((_total, "[Total]"), (pasted.CounterId, pasted.Text));
        Assert.True(outside.HasError);
    }

    [Fact]
    public void Unknown_counters_and_unavailable_sums_give_error_pieces_that_keep_their_placeholders()
    {
        // CountersNames.Empty has no name for _row, so the piece is created with an error.
        var counter = new CounterMaskSubstringCreator().Create(_row, CountersNames.Empty);
        var sum = new SumMaskSubstringCreator().CreateWithError(SummationKind.Numeric);
        var builder = new TableViewMaskReferenceBuilder();
        counter.AddReferenceAndPlaceholder(builder);
        sum.AddReferenceAndPlaceholder(builder);

        var mask = builder.Build();

        Assert.True(counter.HasError && sum.HasError);
        // The error pieces still write their placeholders and keep the counter id, while the
        // mask's summation kind ends as Text rather than the Numeric passed in.
        Assert.Equal(("{c0}{s0}", _row, SummationKind.Text), (mask.Mask, mask.CounterIdentifiers.Single(), mask.SummationKind));
    }

    [Fact]
    public void The_empty_pairings_stand_for_no_selection_with_an_item_that_has_no_parent_and_no_errors()
    {
        var item = ColumnsSortingOrderOfTreeItem.Empty.TreeItem;

        Assert.True(ColumnsSortingOrderOfTreeItem.Empty.ColumnsSortingOrder.IsEmpty && ReflectionMaskOfTreeItem.Empty.Mask == TableViewReflectionMask.Empty);
        Assert.False(item.TryGetParent(out _));
        // With no parent, GetParentOrThrow throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => PostSummationMaskOfTreeItem.Empty.TreeItem.GetParentOrThrow<ITableViewTreeItem>());
        Assert.Empty(item.GetCheckableItems());
    }

    [Fact]
    public void A_sorting_order_column_moves_one_place_but_not_past_either_end()
    {
        var (first, second) = (new ColumnValue("A", _row), new ColumnValue("B", _total));
        var viewModel = new SetColumnsSortingOrderViewModel(new[] { first, second });

        // The first value cannot move up and the last cannot move down.
        Assert.False(viewModel.MoveUpCurrentCustomEnumValue.CanExecute(first) || viewModel.MoveDownCurrentCustomEnumValue.CanExecute(second));
        viewModel.MoveDownCurrentCustomEnumValue.Execute(first);
        // Moving the first value down one place swaps the two values in RangeValidValues.
        Assert.Equal(new[] { second, first }, viewModel.RangeValidValues);
    }

    public void Dispose()
    {
        StartedApplication.DeleteDataFolder(_dataFolder);
    }

    private CountersNames Names()
    {
        var names = ConstantDictionary.CreateBuilder<InstanceId, string>();
        names.Add(_row, "Row");
        names.Add(_total, "Total");
        return new CountersNames(names.MoveToConstant());
    }

    private static InstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    /// <summary>
    /// Stub mask editor: it accepts every substring type, returns fixed names and a fixed global
    /// counter, and always reports Numeric summation.
    /// </summary>
    private sealed class Mask(InstanceId globalCounter, CountersNames names) : IMaskEditorViewModel
    {
        public bool CanHandle<TMaskSubstring>() where TMaskSubstring : IMaskSubstring => true;

        public CountersNames GetCountersNames() => names;

        public InstanceId GetGlobalCounterId() => globalCounter;

        public bool TryGetSummationKind(out SummationKind summationKind)
        {
            summationKind = SummationKind.Numeric;
            return true;
        }
    }

    /// <summary>
    /// A serialization context that is not a mask state, used to make the converter produce an
    /// error piece.
    /// </summary>
    private sealed class StateOutsideMask : Eldeza.Clipboard.ISerializationContext;
}
