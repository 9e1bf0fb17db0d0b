/*
 * Ties a batch of decorators to this object's lifetime: construction adds them to the aggregated
 * decorator, and disposal removes the same list instance again.
 */
using System.Collections.Generic;
using Eldeza.Container;
using Prisarix.Scaffolding;

namespace Eldeza.CadPlatform.Implementation.DecoratorRestorers
{
	internal abstract class ConcurrentDecoratorResolver<TService> : Disposable
	{
		private readonly IConcurrentAggregatedCadServiceDecorator<TService> _aggregatedDecorator;
		private readonly IReadOnlyList<IDecorator<TService>> _decorators;

		protected ConcurrentDecoratorResolver(
			IConcurrentAggregatedCadServiceDecorator<TService> aggregatedDecorator,
			IReadOnlyList<IDecorator<TService>> decorators)
		{
			Guard.ThrowIf.Argument.IsNull(decorators);
			Guard.ThrowIf.Argument.IsNull(aggregatedDecorator);
			_aggregatedDecorator = aggregatedDecorator;
			_decorators = decorators;
			// Disposal removes whatever the stored list holds, so it must still contain the
			// entries added here.
			aggregatedDecorator.AddDecorators(decorators);
		}

		protected override void FreeManagedResources()
		{
			_aggregatedDecorator.RemoveDecorators(_decorators);
		}
	}
}
