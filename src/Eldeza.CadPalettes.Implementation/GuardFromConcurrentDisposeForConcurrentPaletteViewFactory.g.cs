using Eldeza.CadPalettes.Implementation;
using Eldeza.CadPlatform.Palettes;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

using System;

namespace Eldeza.CadPalettes.Implementation
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class GuardFromConcurrentDisposeForConcurrentPaletteViewFactory : global::System.IDisposable, global::Eldeza.CadPalettes.Implementation.IConcurrentPaletteViewFactory
    {
        private readonly global::Eldeza.CadPalettes.Implementation.IConcurrentPaletteViewFactory __item0;
        private readonly global::System.IDisposable __item1;
        private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;
        internal GuardFromConcurrentDisposeForConcurrentPaletteViewFactory(object __value)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value);
            _disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();
            __item0 = (global::Eldeza.CadPalettes.Implementation.IConcurrentPaletteViewFactory)__value;
            __item1 = (global::System.IDisposable)__value;
        }
        public global::Eldeza.CadPlatform.Palettes.IPaletteView @CreateProjectRelatedPalette<TType>(global::System.Object[] args) where TType : System.Windows.FrameworkElement
        {
            using (DisposeBlockerScope __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return __item0.CreateProjectRelatedPalette<TType>(args);
            }
        }
        public void Dispose()
        {
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
                return;
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
            __item1.Dispose();
        }
    }
}
