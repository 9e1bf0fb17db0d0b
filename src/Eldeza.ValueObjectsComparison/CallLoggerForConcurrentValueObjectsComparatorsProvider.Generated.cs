/*
 * Wraps an IConcurrentValueObjectsComparatorsProvider and forwards TryGetComparator to it. Each
 * call is logged at Debug with the requested type, then the returned flag and the elapsed
 * milliseconds are logged. Exceptions are logged as a warning and rethrown; the found comparator
 * is passed through but not logged.
 */
using Eldeza.Interceptors;
using System;
using System.Diagnostics;
using Prisarix.Common.Logging;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsComparison.Comparators;
using Eldeza.ModelsRepository;
using Prisarix.Collections.WriteProtected.Constant.List;

#pragma warning disable 612, 618

namespace Eldeza.ValueObjectsComparison
{
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed partial class CallLoggerForConcurrentValueObjectsComparatorsProvider : IConcurrentValueObjectsComparatorsProvider
    {
        private readonly IConcurrentValueObjectsComparatorsProvider __item0;
        private readonly ILogger _logger;
        internal CallLoggerForConcurrentValueObjectsComparatorsProvider(IConcurrentValueObjectsComparatorsProvider __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            this._logger = logger;
            __item0 = __value;
        }

        public bool TryGetComparator(Type type, [MaybeNullWhen(false)] out IValueObjectComparator comparator)
        {
            const string MethodName = "Eldeza.ValueObjectsComparison.ConcurrentValueObjectsComparatorsProvider.TryGetComparator";
            var arguments = new StringBuilder();
            // The argument text uses Type.ToString through interpolation, giving for example
            // "System.Type type = System.Int32 " for typeof(int).
            arguments.Append($"{nameof(System)}.{nameof(Type)} {nameof(type)} = {type} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.TryGetComparator(type, out comparator);
                // The stopwatch is stopped only on the success path, so a failing call logs no
                // timing.
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                // A bare throw keeps the original stack trace, so callers see the wrapped
                // provider's exception unchanged.
                throw;
            }
        }

    }
}
