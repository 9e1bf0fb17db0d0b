using Eldeza.CadPalettes.Implementation;
using Eldeza.CadPlatform.Palettes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadPalettes.Implementation
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForPaletteSetDelegateCachedFactory : global::Eldeza.CadPlatform.Palettes.IPaletteSetDelegateCachedFactory
    {
        private readonly global::Eldeza.CadPlatform.Palettes.IPaletteSetDelegateCachedFactory __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForPaletteSetDelegateCachedFactory(global::Eldeza.CadPlatform.Palettes.IPaletteSetDelegateCachedFactory __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value);
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }
        public global::Eldeza.CadPlatform.Palettes.IPaletteSetDelegate @Provide(global::Prisarix.CadInterop.CadPalettes.CadPaletteManager paletteManager, global::Eldeza.CadPlatform.Palettes.IConcurrentPaletteSetDescriptor paletteSetDescriptor)
        {
            const string __methodName = "Eldeza.CadPalettes.Implementation.PaletteSetDelegateCachedFactory.Provide";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append("Prisarix.CadInterop.CadPalettes.CadPaletteManager paletteManager = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.CadPlatform.Palettes.IConcurrentPaletteSetDescriptor paletteSetDescriptor = {paletteSetDescriptor} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                var @__result = __item0.Provide(paletteManager, paletteSetDescriptor);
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
    }
}
