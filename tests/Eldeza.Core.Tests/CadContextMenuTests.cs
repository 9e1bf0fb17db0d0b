/*
 * Checks two rules the context menu relies on. Parameters pushed for a command are looked up by
 * their exact type, taken at most once, and replaced by a later push of the same type. A builder
 * limited to top-level objects offers no command when any selected item is a subentity.
 */
using System.Collections.Generic;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The rules Eldeza.CadContextMenu's context menu rests on: parameters handed from a menu item to its command, and
/// builders that serve whole objects only.
/// </summary>
public sealed class CadContextMenuTests
{
    [Fact]
    public void Parameters_are_taken_once_by_their_own_type_and_a_later_push_of_that_type_replaces_the_first()
    {
        var manager = new ConcurrentMenuCommandParametersManager();
        manager.PushParameters(new Parameters(1));
        manager.PushParameters(new Parameters(2));

        // Asking by the shared interface type finds nothing, so lookup matches the pushed concrete
        // type, not the types it can be assigned to.
        Assert.False(manager.TryPopParameters(out IMenuCommandParameters? _));
        Assert.True(manager.TryPopParameters(out Parameters? parameters));
        // The count is 2, so the second push replaced the first instead of queuing behind it.
        Assert.Equal(2, parameters.Count);
        // A second pop of the same type fails, because popping removes the parameters.
        Assert.False(manager.TryPopParameters(out parameters));
    }

    [Fact]
    public void A_selection_holding_a_subentity_gets_no_command_of_a_top_level_builder()
    {
        var whole = new ObjectSelectionItem(new CadDbEntity());
        // The subentity path alone marks this item as part of an object rather than a whole
        // object.
        var withSubentity = new ObjectSelectionItem(new CadDbEntity(), ConstantList.Create(new FullSubentityPath([ObjectId.Null])));

        Assert.Single(new Builder().GetSupportedContextMenuCommands(ConstantList.Create(whole), default));
        // One subentity item in the selection is enough to empty the whole result, even though the
        // other item would get the command on its own.
        Assert.Empty(new Builder().GetSupportedContextMenuCommands(ConstantList.Create(whole, withSubentity), default));
    }

    private sealed record Parameters(int Count) : IMenuCommandParameters;

    /// <summary>
    /// Its internal method always yields exactly one command, so the number of results shows only
    /// what the top-level filter lets through.
    /// </summary>
    private sealed class Builder : CommandBuilderForTopLevelObjectsOnly
    {
        public override string Name => "Builder";

        protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(SelectedCadObjectsCollection objects)
        {
            yield return new MenuCommand("COMMAND", "Label");
        }
    }
}
