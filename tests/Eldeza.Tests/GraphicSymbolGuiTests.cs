/*
 * Drives the graphic symbol view models and the category provider through list-backed
 * implementations of their interfaces, declared at the end of the file. SymbolCache supplies the
 * symbols, Publisher records what the provider publishes, and ProjectUserData keeps project values
 * in a dictionary. Each test builds its symbols with Symbol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.EventBroker;
using Eldeza.GraphicSymbol;
using Eldeza.GraphicSymbol.EventArgs;
using Eldeza.GraphicSymbol.Gui;
using Eldeza.GraphicSymbol.Gui.FileConflictWindow;
using Eldeza.GraphicSymbol.Gui.GraphicSymbolMetadataEditor;
using Eldeza.GraphicSymbol.Gui.UserData;
using Eldeza.Infrastructure.Model.UserData;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The graphic symbol screens' rules that touch no WPF type (Eldeza.GraphicSymbol.Gui): symbol categories, the recent
/// symbols list, the metadata editor's categories and the file conflict window's choice.
/// </summary>
public sealed class GraphicSymbolGuiTests
{
    [Fact]
    public void A_category_is_the_shortest_hierarchy_tail_no_other_hierarchy_ends_with()
    {
        // For a.dwg the tails Y and X/Y also end B/X/Y, so only the whole A/X/Y is unique; for
        // c.dwg the tail Z is already unique.
        var cache = new SymbolCache(Symbol("a.dwg", "A/X/Y"), Symbol("b.dwg", "B/X/Y"), Symbol("c.dwg", "C/Z"));
        var events = new Publisher();
        var provider = new ConcurrentGraphicSymbolCategoryProvider(cache, events);

        Assert.True(provider.TryProvide("a.dwg", out var a));
        Assert.True(provider.TryProvide("c.dwg", out var c));
        Assert.Equal(("A/X/Y", "Z"), (a, c));

        // D/Z now shares the tail Z with C/Z, so after the recompute c.dwg's category grows to
        // C/Z.
        cache.AddOrUpdate(Symbol("d.dwg", "D/Z"));
        // An empty pack is enough, so the test expects OnRaise to recompute from the cache, not
        // from the messages.
        provider.OnRaise(EventPack.Create(new List<EventMessage<GraphicSymbolDataInMemoryCacheChangedEventArgs>>())).Wait();
        Assert.True(provider.TryProvide("c.dwg", out c));
        Assert.Equal("C/Z", c);
        // Exactly one event: building the provider publishes none and the one recompute publishes
        // one.
        Assert.IsType<GraphicSymbolCategoriesUpdatedEventArgs>(Assert.Single(events.Published));
    }

    [Fact]
    public void The_recent_symbols_keep_the_last_ten_and_a_symbol_used_again_moves_to_the_end()
    {
        var userData = new ProjectUserData();
        // Seeds the stored key directly with twelve entries, 1.dwg to 12.dwg, so there are more
        // than ten to trim.
        userData.SetProjectData("RecentGraphicSymbolsInProjects", Enumerable.Range(1, 12).Select(i => i + ".dwg").ToList());

        var recent = userData.GetRecentGraphicSymbols();
        recent.Add("5.dwg");
        userData.SetRecentGraphicSymbols(recent);

        // The list of thirteen holds 5.dwg twice; dropping the earlier one leaves 1 to 4, 6 to 12
        // and 5, and keeping the last ten drops 1 and 2.
        Assert.Equal(new[] { "3", "4", "6", "7", "8", "9", "10", "11", "12", "5" }.Select(n => n + ".dwg"),
            userData.GetProjectData<List<string>>("RecentGraphicSymbolsInProjects"));
    }

    [Fact]
    public void The_metadata_editor_offers_each_hierarchy_once_and_refuses_null()
    {
        var viewModel = new EditGraphicSymbolMetadataViewModel("Valve", "A",
            new SymbolCache(Symbol("a.dwg", "A"), Symbol("b.dwg", "B"), Symbol("c.dwg", "A")));

        // c.dwg repeats hierarchy A, which is offered once.
        Assert.Equal(new[] { "A", "B" }, viewModel.Categories);
        Assert.Throws<ArgumentNullException>(() => viewModel.Category = null!);
    }

    [Fact]
    public void The_file_conflict_window_names_the_file_and_keeps_the_choice()
    {
        var viewModel = new FileConflictWindowViewModel(Symbol("/lib/Valve.dwg", "A"), GraphicSymbolData.Empty, "/model/Symbols");

        viewModel.LeaveBothButtonCommand.Execute(null);

        Assert.Contains("Valve", viewModel.FileConflictLabel);
        // The {fileName} placeholder must be replaced in the text, not left in it.
        Assert.DoesNotContain("{fileName}", viewModel.FileConflictLabel);
        Assert.Equal(FileConflictResult.LeaveBoth, viewModel.Result);
    }

    [Fact]
    public void The_file_conflict_message_names_the_folder_and_the_file_once_each()
    {
        var label = new FileConflictWindowViewModel(Symbol("/lib/Valve.dwg", "A"), GraphicSymbolData.Empty, "/model/Symbols").FileConflictLabel;

        Assert.Contains("/model/Symbols", label);
        // Split gives two pieces only when Valve occurs exactly once; three pieces would mean it
        // is named twice.
        Assert.Equal(2, label.Split("Valve").Length);
    }

    /// <summary>
    /// The same string goes in as the first and third arguments; SymbolCache's lookups compare
    /// against s.Path.Path.
    /// </summary>
    private static GraphicSymbolData Symbol(string path, string hierarchy) => new(path, hierarchy, path, null);

    private sealed class SymbolCache(params GraphicSymbolData[] symbols) : IConcurrentGraphicSymbolDataInMemoryCache
    {
        private readonly List<GraphicSymbolData> _symbols = symbols.ToList();

        /// <summary>
        /// Returns a copy, so a list a caller already holds doesn't change when AddOrUpdate appends
        /// later.
        /// </summary>
        public IReadOnlyList<GraphicSymbolData> Provide() => _symbols.ToList();

        public bool TryGetGraphicSymbolByPath(string path, out GraphicSymbolData data)
        {
            // Find yields null when no path matches, and the method then returns false.
            data = _symbols.Find(s => s.Path.Path == path)!;
            return data is not null;
        }

        /// <summary>
        /// Only appends: a second entry with an existing path is kept beside the first, and lookups
        /// still find the earlier one.
        /// </summary>
        public void AddOrUpdate(GraphicSymbolData data) => _symbols.Add(data);
    }

    private sealed class Publisher : IConcurrentEventPublisher
    {
        public List<EventArgs> Published { get; } = new();

        public void Publish(Type targetType, EventArgs args) => Published.Add(args);

        public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList) => Published.AddRange(argsList);
    }

    private sealed class ProjectUserData : IConcurrentProjectUserDataManager
    {
        private readonly Dictionary<string, object?> _values = new();

        /// <summary>
        /// An unset key yields default; a set value is cast to T, so callers must ask for the
        /// stored type, as List&lt;string&gt; for the recent symbols key.
        /// </summary>
        public T? GetProjectData<T>(string parameterName) => _values.TryGetValue(parameterName, out var value) ? (T?)value : default;

        public void SetProjectData<T>(string parameterName, T value) => _values[parameterName] = value;
    }
}
