#nullable enable

using Prisarix.Scaffolding;

namespace Eldeza.CollaborationClient.Implementation
{
    /// <summary>
    /// Implementation of IConcurrentHttpClientProvider, that guards from concurrent dispose calls.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class GuardFromConcurrentDisposeForConcurrentHttpClientProvider : Eldeza.CollaborationClient.Implementation.IConcurrentHttpClientProvider, global::System.IDisposable
    {
        private readonly global::Eldeza.CollaborationClient.Implementation.IConcurrentHttpClientProvider __item0;
        private readonly global::System.IDisposable __item1;
        private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

        internal GuardFromConcurrentDisposeForConcurrentHttpClientProvider(global::System.Object __value)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            _disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();
            
            __item0= (global::Eldeza.CollaborationClient.Implementation.IConcurrentHttpClientProvider)__value;
            __item1= (global::System.IDisposable)__value;
        }

        /// <inheritdoc/>
        public global::System.Net.Http.HttpClient Provide()
        {
            using var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
            
            return __item0.Provide();
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            if( !_disposeBlockerScopeManager.TryMarkDisposed())
            {
                return;
            }
            
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
            
            __item1.Dispose();
        }
    }
}
