using Eldeza.CadPlatform.Palettes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadPalettes.Implementation
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentPaletteSetDescriptorStorage : global::Eldeza.CadPalettes.Implementation.IConcurrentPaletteSetDescriptorStorage
    {
        private readonly global::Eldeza.CadPalettes.Implementation.IConcurrentPaletteSetDescriptorStorage __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForConcurrentPaletteSetDescriptorStorage(global::Eldeza.CadPalettes.Implementation.IConcurrentPaletteSetDescriptorStorage __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value);
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }
        public global::System.Collections.Generic.ICollection<global::Eldeza.CadPlatform.Palettes.IConcurrentPaletteSetDescriptor> @GetDescriptors()
        {
            const string __methodName = "Eldeza.CadPalettes.Implementation.ConcurrentPaletteSetDescriptorStorage.GetDescriptors";
            StringBuilder __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                var @__result = __item0.GetDescriptors();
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
