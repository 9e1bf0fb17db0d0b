/*
 * Makes disposal of a wrapped IConcurrentAccessor wait for calls in progress. Every read or write
 * runs inside a scope opened on a DisposeBlockerScopeManager, and Dispose waits on that manager
 * before disposing the inner object. Both fields point to the same object, cast from __value.
 */
namespace Eldeza.GraphicSymbol
{
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class GuardFromConcurrentDisposeForConcurrentAccessor : System.IDisposable, global::Eldeza.GraphicSymbol.IConcurrentAccessor
    {
        private readonly global::Eldeza.GraphicSymbol.IConcurrentAccessor __item0;
        private readonly global::System.IDisposable __item1;
        private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

        internal GuardFromConcurrentDisposeForConcurrentAccessor(object __value)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            this._disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();
            this.__item0 = (global::Eldeza.GraphicSymbol.IConcurrentAccessor)__value;
            this.__item1 = (global::System.IDisposable)__value;
        }

        public T PerformWithReadAccess<T>(global::System.Func<T> func)
        {
            // The using block closes the scope when the call returns or throws, including when
            // func itself throws.
            using (this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return this.__item0.PerformWithReadAccess<T>(func);
            }
        }

        public void PerformWithWriteAccess(global::System.Action action)
        {
            using (this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                this.__item0.PerformWithWriteAccess(action);
            }
        }

        public void Dispose()
        {
            // When TryMarkDisposed reports false, Dispose returns at once and does not reach the
            // inner Dispose.
            if (this._disposeBlockerScopeManager.TryMarkDisposed() == false)
            {
                return;
            }
            // Waiting comes before the inner Dispose so that calls still inside their scopes do
            // not run against a disposed object.
            this._disposeBlockerScopeManager.WaitForAllScopesToComplete();
            this.__item1.Dispose();
        }
    }
}
