/*
 * Holds an ordered list of decorators for one service type and applies them in sequence. A
 * reader-writer lock guards the list: adds and removes take the write lock, while Decorate takes
 * only the read lock.
 */
using System.Collections.Generic;
using System.Threading;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Scaffolding;

namespace Eldeza.CadPlatform.Implementation.DecoratorRestorers
{
	[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
	public sealed class ConcurrentAggregatedCadServiceDecorator<TService> :
		BaseDisposable,
		IConcurrentAggregatedCadServiceDecorator<TService>
	{
		private readonly NonPumpingReaderWriterLockWrapper _rwLock = new(LockRecursionPolicy.NoRecursion);
		private readonly List<IDecorator<TService>> _decorators = new();

		public void AddDecorators(IReadOnlyList<IDecorator<TService>> decoratorsToAdd)
		{
			Guard.ThrowIf.Argument.IsNull(decoratorsToAdd);

			using var _ = _rwLock.UsingWriteLock();
			_decorators.AddRange(decoratorsToAdd);
		}

		public void RemoveDecorators(IReadOnlyList<IDecorator<TService>> decoratorsToRemove)
		{
			Guard.ThrowIf.Argument.IsNull(decoratorsToRemove);

			using var _ = _rwLock.UsingWriteLock();
			// List.Remove drops only the first equal entry and ignores missing ones, so a
			// decorator added twice must be removed twice.
			foreach (var v in decoratorsToRemove)
				_decorators.Remove(v);
		}

		public TService Decorate(TService service)
		{
			using var _ = _rwLock.UsingReadLock();
			// Each decorator receives the previous result: with [A, B] the caller gets
			// B.Decorate(A.Decorate(service)), and with no decorators it gets service itself.
			foreach (var v in _decorators.ToReadOnly())
				service = v.Decorate(service);
			return service;
		}

		protected override void FreeManagedResources()
		{
			_rwLock.Dispose();
		}
	}
}
