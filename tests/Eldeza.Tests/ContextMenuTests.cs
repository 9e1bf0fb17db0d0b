/*
 * Tests how ContextMenuProvider<string> turns a selection into a menu. A stub dispatcher records
 * every item it is asked about and always returns the same one-entry list. That lets each test
 * check both what reached the dispatcher and what the provider exposed as ContextMenuItems. The
 * tests cover a selection of strings only, a mixed selection, and use after Dispose.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.ContextMenu;
using Eldeza.Windows.Input.ContextMenu;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The tree's context menu provider (Eldeza.ContextMenu): the menu follows the selection.
/// </summary>
public sealed class ContextMenuTests
{
    [Fact]
    public void The_menu_is_built_for_a_selection_of_the_providers_items()
    {
        var dispatcher = new Dispatcher();
        using var provider = new ContextMenuProvider<string>(dispatcher);
        var changed = new List<string?>();
        // Records each raised property name, so the last assertion can require exactly one
        // notification, for ContextMenuItems.
        provider.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        provider.Invalidate(new object[] { "a", "b" });

        Assert.Equal(new[] { "a", "b" }, dispatcher.AskedFor);
        Assert.Same(dispatcher.Items, provider.ContextMenuItems);
        Assert.Equal(new[] { nameof(provider.ContextMenuItems) }, changed);
    }

    [Fact]
    public void A_selection_holding_another_item_gets_no_menu()
    {
        var dispatcher = new Dispatcher();
        using var provider = new ContextMenuProvider<string>(dispatcher);
        provider.Invalidate(new object[] { "a" });

        // The int makes the selection mixed. AskedFor still holds only "a" from the first call, so
        // the dispatcher was not asked again, and the menu built before is replaced by an empty
        // one.
        provider.Invalidate(new object[] { "a", 1 });

        Assert.Empty(provider.ContextMenuItems);
        Assert.Equal(new[] { "a" }, dispatcher.AskedFor);
    }

    [Fact]
    public void After_dispose_the_menu_stays_empty()
    {
        var dispatcher = new Dispatcher();
        var provider = new ContextMenuProvider<string>(dispatcher);

        provider.Dispose();
        // Invalidate after Dispose must neither reach the dispatcher nor fill the menu.
        provider.Invalidate(new object[] { "a" });

        Assert.Empty(provider.ContextMenuItems);
        Assert.Empty(dispatcher.AskedFor);
    }

    /// <summary>
    /// Stub whose returned list is a fixed instance, so Assert.Same can prove that the provider
    /// exposes the dispatcher's list itself.
    /// </summary>
    private sealed class Dispatcher : IContextMenuDispatcher<string>
    {
        public List<string> AskedFor { get; } = new();

        public IReadOnlyList<ContextMenuItemWithSubMenu> Items { get; } = new[] { new ContextMenuItemWithSubMenu("Open", null, null) };

        public IReadOnlyList<ContextMenuItemWithSubMenu> GetMenuItems(IReadOnlyList<string> items)
        {
            AskedFor.AddRange(items);
            return Items;
        }
    }
}
