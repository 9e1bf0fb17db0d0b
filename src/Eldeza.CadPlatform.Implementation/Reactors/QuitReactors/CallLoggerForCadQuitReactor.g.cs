namespace Eldeza.CadPlatform.Implementation.Reactors.QuitReactors
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.Interceptors;
    using Prisarix.CadInterop.Reactors.ApplicationReactors;
    using Prisarix.Common.Logging;

    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForCadQuitReactor : global::Eldeza.CadPlatform.Implementation.Reactors.QuitReactors.ICadQuitReactor, Prisarix.CadInterop.Reactors.ApplicationReactors.IQuitReactor, Prisarix.CadInterop.Reactors.ApplicationReactors.IApplicationReactor
    {
        private readonly Prisarix.CadInterop.Reactors.ApplicationReactors.IApplicationReactor __item0;
        private readonly global::Eldeza.CadPlatform.Implementation.Reactors.QuitReactors.ICadQuitReactor __item1;
        private readonly Prisarix.CadInterop.Reactors.ApplicationReactors.IQuitReactor __item2;
        private readonly ILogger _logger;

        internal CallLoggerForCadQuitReactor(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = (Prisarix.CadInterop.Reactors.ApplicationReactors.IApplicationReactor) __value;
            this.__item1 = (global::Eldeza.CadPlatform.Implementation.Reactors.QuitReactors.ICadQuitReactor) __value;
            this.__item2 = (Prisarix.CadInterop.Reactors.ApplicationReactors.IQuitReactor) __value;
        }

        public void BeginQuit(IQuitReactorController quitReactorController)
        {
            const string methodInfoName = """Eldeza.CadPlatform.Implementation.Reactors.QuitReactors.CadQuitReactor.BeginQuit""";
            var argumentsStringBuilder = new StringBuilder();
            argumentsStringBuilder.Append($"Prisarix.CadInterop.Reactors.ApplicationReactors.IQuitReactorController quitReactorController = {quitReactorController} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodInfoName, argumentsStringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item2.BeginQuit(quitReactorController);
                _logger.Debug("{MethodName} is async void and can't be logged correctly", methodInfoName);
            }
            catch (Exception ex)
            {
                _logger.Error("{MethodName} throws {@Exception}", methodInfoName, ex);
                throw;
            }
        }
    }
}
