using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Builder;

namespace Eldeza.Container.Implementation;

/// <summary>
/// Lets the resolve reactors of the resolving scope see a component: each reactor that reacts to the
/// component's type is told before the instance is created and again once it exists. Reactors
/// themselves are not observed.
/// </summary>
internal static class ResolveReactorHelper
{
    public static void AddResolveHandler<TLimit, TActivatorData, TRegistrationStyle>(
        this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> builder,
        Type componentType)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(componentType);

        // An instance handed in is not created by the scope, so reactors are not told of it.
        if (typeof(IResolveReactor).IsAssignableFrom(componentType) || builder.ActivatorData is SimpleActivatorData)
        {
            return;
        }

        builder.OnPreparing(args =>
        {
            foreach (var reactor in GetReactors(args.Context, componentType))
            {
                reactor.OnPreparing(new ComponentContext(args.Context), componentType);
            }
        });

        builder.OnActivating(args =>
        {
            var reactors = GetReactors(args.Context, componentType);
            if (reactors.Count == 0)
            {
                return;
            }

            var lifetime = ComponentResolutionContext.CurrentThreadContext.ResolvingLifetime;
            foreach (var reactor in reactors)
            {
                reactor.OnResolving(new ComponentContext(args.Context), lifetime, args.Instance!);
            }
        });
    }

    /// <summary>
    /// Set while this thread resolves the reactor list: the reactors' own dependencies are created
    /// then, and are not observed (looking the list up again for them would be circular).
    /// </summary>
    [ThreadStatic]
    private static bool _resolvingReactors;

    private static IReadOnlyList<IResolveReactor> GetReactors(Autofac.IComponentContext context, Type componentType)
    {
        if (_resolvingReactors)
        {
            return Array.Empty<IResolveReactor>();
        }

        _resolvingReactors = true;
        try
        {
            return context.Resolve<IEnumerable<IResolveReactor>>()
                .Where(reactor => reactor.ReactsTo(componentType))
                .ToList();
        }
        finally
        {
            _resolvingReactors = false;
        }
    }
}
