/*
 * Wraps an object that implements the application, doc-manager and input-context document reactor
 * interfaces, and logs each document callback around the call it forwards. Each method builds a
 * text of argument names and values and writes a Debug entry. It then times the forwarded
 * IDocManagerReactor call with a Stopwatch and writes a second Debug entry with the elapsed
 * milliseconds. If the wrapped call throws, a Warning entry carrying the exception is written and
 * the exception is rethrown. Callers therefore see the same failure they would see without the
 * wrapper. The wrapped object and logger are fixed at construction.
 */
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using Eldeza.Interceptors;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors
{
    /// <summary>
    /// The debugger steps over these wrapper methods, so stepping into a callback lands in the
    /// wrapped object's code rather than in the logging.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForInputContextReactorSubscriptionApplier : IInputContextDocumentReactor           
    {
        public void DocumentCreated(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document)
        {
            // The logged name is a fixed string naming
            // InputContextReactorSubscriptionApplier.DocumentCreated, not this wrapper's type, so
            // log searches must use that name.
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors.InputContextReactorSubscriptionApplier.DocumentCreated";

            var arguments = new System.Text.StringBuilder();
            // The environment's value is never written; fixed text goes into the argument list in
            // its place, so the log shows only that an environment was passed.
            arguments.Append($"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            // Interpolation calls the cookie's ToString, so the text after "document =" is
            // whatever that type renders.
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");

            // The call entry is written before the stopwatch starts, so building and logging the
            // argument text is not counted in the reported time.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();

            try
            {
                // The call goes through the IDocManagerReactor view of the wrapped object, held in
                // __item1.
                __item1.DocumentCreated(cadEnvironment, document);

                sw.Stop();
                // ElapsedMilliseconds is a whole count, so a call taking 2.7 ms is logged as 2.
                // This entry is written only when the call returns normally.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // On failure no elapsed time is logged; the exception object itself is passed to
                // the logger as the template value.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // A bare throw rethrows the same exception with its original stack trace, so this
                // wrapper changes nothing about what callers catch.
                throw;
            }
        }

        /// <summary>
        /// Same log, time and rethrow sequence as DocumentCreated, forwarding DocumentToBeDestroyed
        /// with the same two arguments.
        /// </summary>
        public void DocumentToBeDestroyed(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors.InputContextReactorSubscriptionApplier.DocumentToBeDestroyed";

            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();

            try
            {
                __item1.DocumentToBeDestroyed(cadEnvironment, document);

                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        public void DocumentDestroyed(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            String fileName)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors.InputContextReactorSubscriptionApplier.DocumentDestroyed";

            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            // A null fileName interpolates as empty text, so the entry then reads "string fileName
            // = " with nothing after the equals sign.
            arguments.Append($"string fileName = {fileName} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();

            try
            {
                __item1.DocumentDestroyed(cadEnvironment, fileName);

                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// The widest callback here: all seven arguments are logged in declaration order and
        /// forwarded unchanged, including three separate lock modes.
        /// </summary>
        public void DocumentLockModeChanged(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            IDocManagerReactorController reactorController,
            Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document,
            Prisarix.CadInterop.Objects.Primitives.DocLockMode myPreviousMode,
            Prisarix.CadInterop.Objects.Primitives.DocLockMode myCurrentMode,
            Prisarix.CadInterop.Objects.Primitives.DocLockMode currentMode,
            String commandName)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors.InputContextReactorSubscriptionApplier.DocumentLockModeChanged";

            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            // The controller is logged through its ToString; a null controller shows as empty text
            // rather than failing the interpolation.
            arguments.Append($"Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactorController reactorController = {reactorController} ");
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
            // The three lock modes are logged in the same order they are forwarded:
            // myPreviousMode, myCurrentMode, then currentMode.
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode myPreviousMode = {myPreviousMode} ");
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode myCurrentMode = {myCurrentMode} ");
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode currentMode = {currentMode} ");
            arguments.Append($"string commandName = {commandName} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();

            try
            {
                // Arguments are forwarded positionally, so swapping any two of the three
                // DocLockMode parameters here would compile yet change what the wrapped reactor
                // sees.
                __item1.DocumentLockModeChanged(cadEnvironment, reactorController, document, myPreviousMode, myCurrentMode, currentMode, commandName);

                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        public void DocumentToBeActivated(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivating)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors.InputContextReactorSubscriptionApplier.DocumentToBeActivated";

            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            // The cookie is logged under its parameter name, documentActivating, as it stands.
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivating = {documentActivating} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();

            try
            {
                __item1.DocumentToBeActivated(cadEnvironment, documentActivating);

                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        public void DocumentToBeDeactivated(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivated)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors.InputContextReactorSubscriptionApplier.DocumentToBeDeactivated";

            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivated = {documentActivated} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();

            try
            {
                // Forwarded to DocumentToBeDeactivated on __item1 with the same cookie that was
                // just logged.
                __item1.DocumentToBeDeactivated(cadEnvironment, documentActivated);

                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        public void DocumentActivationModified(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            Boolean activation)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors.InputContextReactorSubscriptionApplier.DocumentActivationModified";

            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            // A bool interpolates as True or False, so a call with activation set logs "bool
            // activation = True ".
            arguments.Append($"bool activation = {activation} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();

            try
            {
                __item1.DocumentActivationModified(cadEnvironment, activation);

                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        public void DocumentActivated(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document)
        {
            // Only this name constant and the forwarded method differ from DocumentCreated; the
            // logging steps are identical.
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors.InputContextReactorSubscriptionApplier.DocumentActivated";

            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();

            try
            {
                __item1.DocumentActivated(cadEnvironment, document);

                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// __item0, __item1 and __item2 all hold the one object passed to the constructor, each
        /// typed as a different interface.
        /// </summary>
        private readonly Prisarix.CadInterop.Reactors.ApplicationReactors.IApplicationReactor __item0;
        private readonly Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor __item1;
        private readonly IInputContextDocumentReactor __item2;
        /// <summary>
        /// Shared by every method: successful calls produce two Debug entries, failing calls one
        /// Debug entry and one Warning entry.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments must be non-null, and both are checked before any field is assigned.
        /// </summary>
        internal CallLoggerForInputContextReactorSubscriptionApplier(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;

            // The casts are direct, so a value lacking any of the three interfaces throws
            // InvalidCastException here and construction fails.
            __item0 = (Prisarix.CadInterop.Reactors.ApplicationReactors.IApplicationReactor)__value;
            __item1 = (Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor)__value;
            __item2 = (IInputContextDocumentReactor)__value;
        }
    }
}
