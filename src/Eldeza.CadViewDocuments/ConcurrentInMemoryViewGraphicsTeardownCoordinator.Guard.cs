/*
 * Wraps a disposable so that only a call for which TryMarkDisposed succeeds disposes it. That call
 * first blocks until WaitForAllScopesToComplete returns. Calls that fail to mark return at once,
 * without waiting and without disposing.
 */
using  System.Diagnostics;
using  Prisarix.Scaffolding;

namespace  Eldeza.CadViewDocuments
{
    [ DebuggerStepThrough ]
    [ Eldeza.Interceptors.InterceptorProxyClass ]
    internal sealed class GuardFromConcurrentDisposeForConcurrentInMemoryViewGraphicsTeardownCoordinator
    :System.IDisposable
    {
        internal GuardFromConcurrentDisposeForConcurrentInMemoryViewGraphicsTeardownCoordinator(
            System.IDisposable __value )
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull( __value, nameof(__value) );
            // The manager is created per wrapper and kept private, so its state belongs to this
            // instance alone.
            _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
            __item0 = __value;
        }

        private readonly System.IDisposable __item0;
        private readonly Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

        public void Dispose()
        {
            if( !_disposeBlockerScopeManager.TryMarkDisposed() )
            {
                return;
            }
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
            __item0.Dispose();
        }
    }
}
