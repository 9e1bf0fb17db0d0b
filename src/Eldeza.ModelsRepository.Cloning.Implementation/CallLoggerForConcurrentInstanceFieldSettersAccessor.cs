/*
 * Wraps an IConcurrentInstanceFieldSettersAccessor so that each GetSetter lookup is logged at
 * Debug with the requested type on entry, and with the returned setter and elapsed milliseconds on
 * exit. A thrown exception is logged at Warning and rethrown unchanged.
 */
using System.Text;
using System.Collections.Concurrent;
using System.Diagnostics;
using Prisarix.Guard;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.DataProvider;

#nullable enable
namespace Eldeza.ModelsRepository.Cloning.Implementation;
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentInstanceFieldSettersAccessor : IConcurrentInstanceFieldSettersAccessor
{
    private readonly IConcurrentInstanceFieldSettersAccessor                 __item0;
    private readonly ILogger   _logger;
    internal CallLoggerForConcurrentInstanceFieldSettersAccessor
        (
            IConcurrentInstanceFieldSettersAccessor     __value,
            ILogger        logger
        )
    {
         Guard.ThrowIf.Argument.IsNull(__value,nameof(__value));
         Guard.ThrowIf.Argument.IsNull(logger,nameof(logger));
        _logger               = logger;
        __item0                 = __value;
    }

    public IInstanceFieldSetter GetSetter(Type valueType)
    {
        string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.ConcurrentInstanceFieldSettersAccessor.GetSetter";
        StringBuilder   Arguments  = new StringBuilder();
        // The Type appears in its ToString form, for example System.Int32 for int; a null
        // valueType interpolates as empty and is still passed to the inner accessor.
        Arguments.Append($"System.Type valueType = {valueType} ");
        _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
        Stopwatch   Sw = Stopwatch.StartNew();
        try
        {
            // The setter object returned here is handed back as is, so callers use the inner
            // accessor's setter directly rather than a logging wrapper around it.
            IInstanceFieldSetter   _ReturnValue = __item0.GetSetter(valueType);
            Sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",MethodName,_ReturnValue,Sw.ElapsedMilliseconds);
            return _ReturnValue;
        }
        catch (Exception  _Exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",MethodName,_Exception);
            throw;
        }
    }

}
