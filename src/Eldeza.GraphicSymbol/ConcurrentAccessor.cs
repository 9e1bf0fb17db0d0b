/*
 * Runs caller delegates under one reader-writer lock, so many readers may run together while a
 * writer runs alone; disposing the instance disposes the lock.
 */
using System.Threading;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Scaffolding;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Потокобезопасное чтение/запись в кеш графических обозначений.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
class ConcurrentAccessor : BaseDisposable,
	IConcurrentAccessor
{
	/// <summary>
	/// Uses the default recursion policy, so a callback that asks for either kind of access again
	/// on the same thread gets LockRecursionException.
	/// </summary>
	private readonly ReaderWriterLockSlim _rwLock = new ReaderWriterLockSlim();

	public T PerformWithReadAccess<T>(Func<T> func)
	{
		Guard.ThrowIf.Argument.IsNull(func, nameof(func));

		_rwLock.EnterReadLock();
		try
		{
			return func();
		}
		finally
		{
			_rwLock.ExitReadLock();
		}
	}

	public void PerformWithWriteAccess(Action action)
	{
		Guard.ThrowIf.Argument.IsNull(action, nameof(action));

		_rwLock.EnterWriteLock();
		try
		{
			action();
		}
		finally
		{
			_rwLock.ExitWriteLock();
		}
	}

	protected override void FreeManagedResources()
	{
		_rwLock.Dispose();
	}
}
