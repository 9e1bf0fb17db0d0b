/*
 * Wraps an IIfcExportMaskProvider and logs each TryProvide call made through it. The arguments are
 * logged at debug level before the inner call, and the result and elapsed milliseconds after it.
 * Any exception is logged as a warning and rethrown, so callers get the same result, out value and
 * exceptions as from the inner provider.
 */
using System;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using System.Windows;

#pragma warning disable

// ReSharper disable RedundantUsingDirective
#nullable enable
// ReSharper restore RedundantUsingDirective

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export
{
    [DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForIfcExportMaskProvider : global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IIfcExportMaskProvider
    {
        private readonly global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IIfcExportMaskProvider _inner;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForIfcExportMaskProvider(global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IIfcExportMaskProvider inner, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IIfcExportMaskProvider>(inner, "inner");
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
            _logger = logger;
            _inner = inner;
        }

        public bool TryProvide(global::System.Windows.Window ownerWindow, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfilePropertyTranslationRuleTreeItem treeItem, out IfcExportMaskOfTreeItem mask)
        {
           // Fixed name used as the MethodName field in every log entry from this method.
           string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskProvider.TryProvide";

            StringBuilder sb_3 = new();

            // Arguments are written using their ToString output; a null window produces an empty
            // value in the text.
            sb_3.Append($"System.Windows.Window? ownerWindow = {ownerWindow} ");
            sb_3.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfilePropertyTranslationRuleTreeItem treeItem = {treeItem} ");

            // The argument text is passed as one preformatted string in the Arguments field.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb_3.ToString());

            // Timing covers only the inner call, not the argument formatting above.
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                bool returnValue = _inner.TryProvide(ownerWindow, treeItem, out mask);

                sw.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception ex)
            {
                // Failures are logged without an elapsed time, since the stopwatch is left running
                // on this path.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
#pragma warning restore
