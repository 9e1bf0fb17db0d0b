/*
 * Wraps an IConcurrentReferenceClonerProvider so that each of its three lookups is logged around
 * the call to the wrapped provider. The lookups cover a single reference field, a reference
 * collection field and a reference dictionary field. Each method logs the descriptor at Debug on
 * entry, times the inner lookup, logs the returned cloner and elapsed milliseconds at Debug, and
 * returns that cloner unchanged. Exceptions are logged at Warning and rethrown with their stack
 * trace kept. The three methods share only the two read-only fields set in the constructor.
 */
using System.Text;
using System.Diagnostics;
using Prisarix.Guard;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;

#nullable enable
namespace Eldeza.ModelsRepository.Cloning.Implementation;
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentReferenceClonerProvider : IConcurrentReferenceClonerProvider
{
    /// <summary>
    /// The provider that performs the lookups; the wrapper keeps none of its answers, so every call
    /// reaches it again.
    /// </summary>
    private readonly IConcurrentReferenceClonerProvider                 __item0;
    private readonly ILogger   _logger;
    internal CallLoggerForConcurrentReferenceClonerProvider
        (
            IConcurrentReferenceClonerProvider     __value,
            ILogger        logger
        )
    {
         // Both checks come before assignment because the methods dereference the fields without
         // further tests.
         Guard.ThrowIf.Argument.IsNull(__value,nameof(__value));
         Guard.ThrowIf.Argument.IsNull(logger,nameof(logger));
        _logger               = logger;
        __item0                 = __value;
    }

    public
        IConcurrentDataPropertyReferenceCloner?
        GetReferenceCloner(IDataReferenceFieldDescriptor    dataFieldDescriptor)
    {
        // Each of the three methods logs its own fixed name, which is what tells the descriptor
        // kinds apart in the log.
        string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.ConcurrentReferenceClonerProvider.GetReferenceCloner";
        StringBuilder   Arguments  = new StringBuilder();
        Arguments.Append($"Eldeza.ModelsRepository.DataProvider.IDataReferenceFieldDescriptor dataFieldDescriptor = {dataFieldDescriptor} ");
        _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
        Stopwatch   Sw = Stopwatch.StartNew();
        try
        {
            // The result may be null, as the nullable return type allows; a null is logged and
            // returned like any other value, so callers must still check it.
            IConcurrentDataPropertyReferenceCloner?   _ReturnValue = __item0.GetReferenceCloner(dataFieldDescriptor);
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

    public
        IConcurrentDataPropertyReferenceCloner?
        GetReferenceCollectionCloner(IDataReferenceCollectionFieldDescriptor    dataFieldDescriptor)
    {
        string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.ConcurrentReferenceClonerProvider.GetReferenceCollectionCloner";
        StringBuilder   Arguments  = new StringBuilder();
        Arguments.Append($"Eldeza.ModelsRepository.DataProvider.IDataReferenceCollectionFieldDescriptor dataFieldDescriptor = {dataFieldDescriptor} ");
        _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
        Stopwatch   Sw = Stopwatch.StartNew();
        try
        {
            IConcurrentDataPropertyReferenceCloner?   _ReturnValue = __item0.GetReferenceCollectionCloner(dataFieldDescriptor);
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

    public
        IConcurrentDataPropertyReferenceCloner?
        GetReferenceDictionaryCloner(IDataReferenceDictionaryFieldDescriptor    dataFieldDescriptor)
    {
        string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.ConcurrentReferenceClonerProvider.GetReferenceDictionaryCloner";
        StringBuilder   Arguments  = new StringBuilder();
        Arguments.Append($"Eldeza.ModelsRepository.DataProvider.IDataReferenceDictionaryFieldDescriptor dataFieldDescriptor = {dataFieldDescriptor} ");
        _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
        Stopwatch   Sw = Stopwatch.StartNew();
        try
        {
            // Same pattern as GetReferenceCloner; the descriptor type and the logged name are the
            // only differences.
            IConcurrentDataPropertyReferenceCloner?   _ReturnValue = __item0.GetReferenceDictionaryCloner(dataFieldDescriptor);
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
