/*
 * Builds a platform JigFactory from an inner interop factory, pairing it with the injected jig
 * wrapper after the aggregated decorator has wrapped that wrapper.
 */
using System.Runtime.CompilerServices;
using Eldeza.CadPlatform.Implementation.DecoratorRestorers;
using Eldeza.CadPlatform.Jiging;

namespace Eldeza.CadPlatform.Implementation.Jiging;

[Eldeza.Core.Container.Attributes.InstancePerRequestAttribute(typeof(Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class JigFactoryCreator : IJigFactoryCreator
{
    private readonly IConcurrentAggregatedCadServiceDecorator<IJigWrapper> _aggregatedDecorator;
    private readonly IJigWrapper _jigWrapper;

    public JigFactoryCreator(
        IJigWrapper jigWrapper,
        IConcurrentAggregatedCadServiceDecorator<IJigWrapper> aggregatedDecorator)
    {
        Guard.ThrowIf.Argument.IsNull(aggregatedDecorator, nameof(aggregatedDecorator));
        Guard.ThrowIf.Argument.IsNull(jigWrapper, nameof(jigWrapper));

        _jigWrapper = jigWrapper;
        _aggregatedDecorator = aggregatedDecorator;
    }

    /// <inheritdoc/>
    public JigFactory Create(Prisarix.CadInterop.Jiging.JigFactory innerJigFactory)
    {
        // Decoration happens on every Create call, not once in the constructor, so each factory
        // gets the result of a fresh Decorate call on the same wrapper instance.
        var decorated = _aggregatedDecorator.Decorate(_jigWrapper);

        return new JigFactory(innerJigFactory, decorated);
    }
}
