/*
 * Handles an OpenDrawingViewCommand by calling EnsureCacheCreated with the command's view ids on
 * every injected cache synchronizer, in list order. The handler produces no output. It returns
 * true whenever the input is not null, including when the synchronizer list is empty.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Extensions;

namespace Eldeza.Editor.Basic.Reactors.Views;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentOpenDrawingViewCommandHandler :
    IConcurrentRepositoryCommandHandler<EmptyOutput, OpenDrawingViewCommand>
{
    private readonly IReadOnlyList<IConcurrentOnOpenDrawingViewCacheSynchronizer> _cacheSynchronizers;

    public ConcurrentOpenDrawingViewCommandHandler(
        IReadOnlyList<IConcurrentOnOpenDrawingViewCacheSynchronizer> cacheSynchronizers)
    {
        Guard.ThrowIf.Argument.IsNull(cacheSynchronizers);

        _cacheSynchronizers = cacheSynchronizers;
    }

    public bool TryHandle(OpenDrawingViewCommand input, out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        output = default;

        foreach (var cacheSynchronizer in _cacheSynchronizers)
        {
            cacheSynchronizer.EnsureCacheCreated(input.ViewIds);
        }

        return true;
    }
}
