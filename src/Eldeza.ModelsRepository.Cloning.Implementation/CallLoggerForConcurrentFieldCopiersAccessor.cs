/*
 * Wraps an IConcurrentFieldCopiersAccessor so that each CopyValueField call is logged at Debug
 * with its arguments on entry and with its elapsed milliseconds on return. When the wrapped
 * accessor throws, the exception is logged at Warning and then rethrown. The wrapped instance does
 * all of the copying.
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
internal sealed class CallLoggerForConcurrentFieldCopiersAccessor : IConcurrentFieldCopiersAccessor
{
    private readonly IConcurrentFieldCopiersAccessor                 __item0;
    private readonly ILogger   _logger;
    internal CallLoggerForConcurrentFieldCopiersAccessor
        (
            IConcurrentFieldCopiersAccessor     __value,
            ILogger        logger
        )
    {
         // Null checks run before the fields are set, since CopyValueField uses both without
         // testing them.
         Guard.ThrowIf.Argument.IsNull(__value,nameof(__value));
         Guard.ThrowIf.Argument.IsNull(logger,nameof(logger));
        _logger               = logger;
        __item0                 = __value;
    }

    public void CopyValueField
        (
            IReadOnlyRepositoryObjectReflection        source,
            IRepositoryObjectReflection                destination,
            IDataValueFieldDescriptor   fieldDescriptor
        )
    {
        string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.ConcurrentFieldCopiersAccessor.CopyValueField";
        StringBuilder   Arguments  = new StringBuilder();
        Arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObjectReflection source = {source} ");
        Arguments.Append($"Eldeza.ModelsRepository.Objects.IRepositoryObjectReflection destination = {destination} ");
        Arguments.Append($"Eldeza.ModelsRepository.DataProvider.IDataValueFieldDescriptor fieldDescriptor = {fieldDescriptor} ");
        _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
        // Timing starts after the entry message, so the logged milliseconds cover only the inner
        // copy.
        Stopwatch   Sw = Stopwatch.StartNew();
        try
        {
            __item0.CopyValueField(source,destination,fieldDescriptor);
            Sw.Stop();
            // The method returns void, so the exit message carries only the time; a failing copy
            // never reaches this line and logs no time.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms",MethodName,Sw.ElapsedMilliseconds);
        }
        catch (Exception  _Exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",MethodName,_Exception);
            throw;
        }
    }

}
