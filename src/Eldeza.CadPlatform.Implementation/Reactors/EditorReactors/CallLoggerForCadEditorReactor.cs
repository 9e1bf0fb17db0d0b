/*
 * Holds one reactor object under three interface views: application reactor, editor reactor and
 * CAD editor reactor. It also keeps a logger and message templates for call, return with elapsed
 * milliseconds, and throw entries.
 */
using System;
using System.Diagnostics;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors.EditorReactors;
using Eldeza.Interceptors;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Reactors.EditorReactors
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed partial class CallLoggerForCadEditorReactor
    {
        /// <summary>
        /// Text logged in place of the interop environment argument, which has no ToString to
        /// render it.
        /// </summary>
        private const string CadEnvironmentArgument =
            "Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ";
        private const string CallMessage = "{MethodName} is called {Arguments}";
        private const string ReturnMessage = "{MethodName} returns for {ElapsedTime} ms";
        private const string ThrowMessage = "{MethodName} throws {@Exception}";

        private readonly Prisarix.CadInterop.Reactors.ApplicationReactors.IApplicationReactor _applicationReactor;
        private readonly ICadEditorReactor _cadEditorReactor;
        private readonly Prisarix.CadInterop.Reactors.ApplicationReactors.IEditorReactor _editorReactor;
        private readonly ILogger _logger;

        /// <summary>
        /// The same object is cast to all three interfaces, so a value missing any of them throws
        /// InvalidCastException here, after the null checks.
        /// </summary>
        internal CallLoggerForCadEditorReactor(object value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _applicationReactor = (Prisarix.CadInterop.Reactors.ApplicationReactors.IApplicationReactor)value;
            _cadEditorReactor = (ICadEditorReactor)value;
            _editorReactor = (Prisarix.CadInterop.Reactors.ApplicationReactors.IEditorReactor)value;
        }
    }
}
