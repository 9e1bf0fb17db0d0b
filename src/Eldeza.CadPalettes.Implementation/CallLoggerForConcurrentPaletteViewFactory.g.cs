using Eldeza.CadPalettes.Implementation;
using Eldeza.CadPlatform.Palettes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

using System;
using System.Diagnostics;
using System.Text;
using System.Windows;

namespace Eldeza.CadPalettes.Implementation
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentPaletteViewFactory : global::System.IDisposable, global::Eldeza.CadPalettes.Implementation.IConcurrentPaletteViewFactory
    {
        private readonly global::Eldeza.CadPalettes.Implementation.IConcurrentPaletteViewFactory __item0;
        private readonly global::System.IDisposable __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForConcurrentPaletteViewFactory(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value);
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = (global::Eldeza.CadPalettes.Implementation.IConcurrentPaletteViewFactory)__value;
            __item1 = (global::System.IDisposable)__value;
        }
        public global::Eldeza.CadPlatform.Palettes.IPaletteView @CreateProjectRelatedPalette<TType>(global::System.Object[] args) where TType : System.Windows.FrameworkElement
        {
            const string __methodName = "Eldeza.CadPalettes.Implementation.ConcurrentPaletteViewFactory.CreateProjectRelatedPalette";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"object[]? args = {args} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                var @__result = __item0.CreateProjectRelatedPalette<TType>(args);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, @__result, sw.ElapsedMilliseconds);
                return @__result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        public void Dispose()
        {
            const string __methodName = "Eldeza.CadPalettes.Implementation.ConcurrentPaletteViewFactory.Dispose";
            StringBuilder __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                __item1.Dispose();
                sw.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, sw.ElapsedMilliseconds);
                return;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }
}
