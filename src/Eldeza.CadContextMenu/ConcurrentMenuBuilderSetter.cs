/*
 * Registers a set of command builders with the shared menu builder for as long as this object
 * lives. The constructor adds them and disposal removes the same list again.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Scaffolding;

namespace Eldeza.CadContextMenu;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
sealed internal class ConcurrentMenuBuilderSetter : BaseDisposable
{
    private readonly IConcurrentMenuBuilder _menuBuilder;
    private readonly IReadOnlyList<ICommandBuilder> _commandBuilders;

    public ConcurrentMenuBuilderSetter(IConcurrentMenuBuilder menuBuilder, IReadOnlyList<ICommandBuilder> commandBuilders)
    {
        Guard.ThrowIf.Argument.IsNull(commandBuilders);
        Guard.ThrowIf.Argument.IsNull(menuBuilder);
        _menuBuilder = menuBuilder;
        _commandBuilders = commandBuilders;
        menuBuilder.AddBuilders(commandBuilders);
    }

    protected override void FreeManagedResources()
    {
        _menuBuilder.RemoveBuilders(_commandBuilders);
    }
}
