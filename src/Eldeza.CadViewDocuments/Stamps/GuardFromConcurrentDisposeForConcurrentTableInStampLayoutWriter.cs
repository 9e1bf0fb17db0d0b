/*
 * Coordinates Enqueue with Dispose on one layout writer through a DisposeBlockerScopeManager. Each
 * Enqueue runs inside a scope from BeginDisposeBlockerScopeOrThrow, and the using block closes
 * that scope even when Enqueue throws. Dispose continues only if TryMarkDisposed returns true,
 * then waits on the manager before it disposes the inner object.
 */
namespace Eldeza.CadViewDocuments.Stamps
{
    using Eldeza.Editor.Basic.Events.Documentation;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.DataProvider;
    using Guard;
    using Prisarix.Scaffolding;
    using System;
    using System.Diagnostics;
    
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class GuardFromConcurrentDisposeForConcurrentTableInStampLayoutWriter
        : IDisposable,
        IConcurrentTableInStampLayoutWriter
    {
        internal GuardFromConcurrentDisposeForConcurrentTableInStampLayoutWriter(
            object __value)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
            __item0 = (IConcurrentTableInStampLayoutWriter)__value;
            // Both fields hold the same object; a value that lacks either interface makes
            // construction throw InvalidCastException.
            __item1 = (IDisposable)__value;
        }
        
        private readonly IConcurrentTableInStampLayoutWriter __item0;
        private readonly IDisposable __item1;
        private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;
        
        public void Enqueue(
            FamilyId tableId,
            TableInStampCutLayout layout)
        {
            // The scope is opened before the inner Enqueue starts; if opening it throws, the inner
            // writer is never called.
            using (var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                this.__item0.Enqueue(tableId, layout);
            }
        }
        
        public void Dispose()
        {
            // When TryMarkDisposed returns false, Dispose returns at once and skips both the wait
            // and the inner Dispose.
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
            {
                return;
            }
            // The wait comes first, so the inner writer is disposed only after
            // WaitForAllScopesToComplete returns.
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
            this.__item1.Dispose();
        }
    }
}
