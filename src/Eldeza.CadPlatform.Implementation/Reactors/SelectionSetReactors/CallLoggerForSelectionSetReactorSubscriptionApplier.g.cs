namespace Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.Interceptors;
    using Prisarix.Common.Logging;

    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForSelectionSetReactorSubscriptionApplier : global::Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.ISelectionSetReactorSubscriptionApplier, Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor, Prisarix.CadInterop.Reactors.ApplicationReactors.IApplicationReactor
    {
        private readonly Prisarix.CadInterop.Reactors.ApplicationReactors.IApplicationReactor __item0;
        private readonly Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor __item1;
        private readonly global::Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.ISelectionSetReactorSubscriptionApplier __item2;
        private readonly ILogger _logger;

        internal CallLoggerForSelectionSetReactorSubscriptionApplier(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = (Prisarix.CadInterop.Reactors.ApplicationReactors.IApplicationReactor) __value;
            this.__item1 = (Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor) __value;
            this.__item2 = (global::Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.ISelectionSetReactorSubscriptionApplier) __value;
        }

        public void DocumentCreated(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document)
        {
            const string methodInfoName = """Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.SelectionSetReactorSubscriptionApplier.DocumentCreated""";
            var argumentsStringBuilder = new StringBuilder();
            argumentsStringBuilder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            argumentsStringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodInfoName, argumentsStringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item1.DocumentCreated(cadEnvironment, document);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodInfoName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodInfoName, ex);
                throw;
            }
        }

        public void DocumentToBeDestroyed(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document)
        {
            const string methodInfoName = """Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.SelectionSetReactorSubscriptionApplier.DocumentToBeDestroyed""";
            var argumentsStringBuilder = new StringBuilder();
            argumentsStringBuilder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            argumentsStringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodInfoName, argumentsStringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item1.DocumentToBeDestroyed(cadEnvironment, document);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodInfoName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodInfoName, ex);
                throw;
            }
        }

        public void DocumentDestroyed(Prisarix.CadInterop.CadEnvironment cadEnvironment, string fileName)
        {
            const string methodInfoName = """Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.SelectionSetReactorSubscriptionApplier.DocumentDestroyed""";
            var argumentsStringBuilder = new StringBuilder();
            argumentsStringBuilder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            argumentsStringBuilder.Append($"string fileName = {fileName} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodInfoName, argumentsStringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item1.DocumentDestroyed(cadEnvironment, fileName);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodInfoName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodInfoName, ex);
                throw;
            }
        }

        public void DocumentLockModeChanged(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactorController reactorController, Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document, Prisarix.CadInterop.Objects.Primitives.DocLockMode myPreviousMode, Prisarix.CadInterop.Objects.Primitives.DocLockMode myCurrentMode, Prisarix.CadInterop.Objects.Primitives.DocLockMode currentMode, string commandName)
        {
            const string methodInfoName = """Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.SelectionSetReactorSubscriptionApplier.DocumentLockModeChanged""";
            var argumentsStringBuilder = new StringBuilder();
            argumentsStringBuilder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            argumentsStringBuilder.Append($"Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactorController reactorController = {reactorController} ");
            argumentsStringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
            argumentsStringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode myPreviousMode = {myPreviousMode} ");
            argumentsStringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode myCurrentMode = {myCurrentMode} ");
            argumentsStringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode currentMode = {currentMode} ");
            argumentsStringBuilder.Append($"string commandName = {commandName} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodInfoName, argumentsStringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item1.DocumentLockModeChanged(cadEnvironment, reactorController, document, myPreviousMode, myCurrentMode, currentMode, commandName);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodInfoName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodInfoName, ex);
                throw;
            }
        }

        public void DocumentToBeActivated(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivating)
        {
            const string methodInfoName = """Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.SelectionSetReactorSubscriptionApplier.DocumentToBeActivated""";
            var argumentsStringBuilder = new StringBuilder();
            argumentsStringBuilder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            argumentsStringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivating = {documentActivating} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodInfoName, argumentsStringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item1.DocumentToBeActivated(cadEnvironment, documentActivating);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodInfoName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodInfoName, ex);
                throw;
            }
        }

        public void DocumentToBeDeactivated(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivated)
        {
            const string methodInfoName = """Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.SelectionSetReactorSubscriptionApplier.DocumentToBeDeactivated""";
            var argumentsStringBuilder = new StringBuilder();
            argumentsStringBuilder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            argumentsStringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivated = {documentActivated} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodInfoName, argumentsStringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item1.DocumentToBeDeactivated(cadEnvironment, documentActivated);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodInfoName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodInfoName, ex);
                throw;
            }
        }

        public void DocumentActivationModified(Prisarix.CadInterop.CadEnvironment cadEnvironment, bool activation)
        {
            const string methodInfoName = """Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.SelectionSetReactorSubscriptionApplier.DocumentActivationModified""";
            var argumentsStringBuilder = new StringBuilder();
            argumentsStringBuilder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            argumentsStringBuilder.Append($"bool activation = {activation} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodInfoName, argumentsStringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item1.DocumentActivationModified(cadEnvironment, activation);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodInfoName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodInfoName, ex);
                throw;
            }
        }

        public void DocumentActivated(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document)
        {
            const string methodInfoName = """Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.SelectionSetReactorSubscriptionApplier.DocumentActivated""";
            var argumentsStringBuilder = new StringBuilder();
            argumentsStringBuilder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            argumentsStringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodInfoName, argumentsStringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item1.DocumentActivated(cadEnvironment, document);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodInfoName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodInfoName, ex);
                throw;
            }
        }
    }
}
