/*
 * Logs and times each TryHandle call for a GetUnresolvedConflictsCommand handler and otherwise
 * forwards the call unchanged. One object supplied to the constructor is held under both the
 * non-generic and the generic handler interface. TryHandle writes a debug entry with the input,
 * calls the inner handler through the generic reference, then writes a debug entry with the
 * returned bool and the elapsed milliseconds. The caller receives exactly the inner handler's bool
 * and out value, and an exception is logged as a warning before being rethrown.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Text;
using Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper, so stepping into TryHandle lands
/// in the wrapped handler.
/// </summary>
[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentGetUnresolvedConflictsCommandHandler : IConcurrentRepositoryCommandHandler<Eldeza.Collaboration.Merge.Data.MergeConflictsOfSameCategory, Eldeza.RepositoryCommands.VCS.Merge.GetUnresolvedConflictsCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<Eldeza.Collaboration.Merge.Data.MergeConflictsOfSameCategory, Eldeza.RepositoryCommands.VCS.Merge.GetUnresolvedConflictsCommand> __item1;
    private readonly ILogger _logger;
    
    [global::Prisarix.Common.CodeConventions.Attributes.UsedImplicitlyAttribute]
    internal CallLoggerForConcurrentGetUnresolvedConflictsCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        
        _logger = logger;
    
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        // Both casts apply to the same object, so it must implement both interfaces or
        // construction fails with InvalidCastException.
        __item1 = (IConcurrentRepositoryCommandHandler<Eldeza.Collaboration.Merge.Data.MergeConflictsOfSameCategory, Eldeza.RepositoryCommands.VCS.Merge.GetUnresolvedConflictsCommand>)__value;
    }
    
    public bool TryHandle(Eldeza.RepositoryCommands.VCS.Merge.GetUnresolvedConflictsCommand input, [MaybeNullWhen(false)] out Eldeza.Collaboration.Merge.Data.MergeConflictsOfSameCategory output)
    {
        const string __methodName = "Eldeza.RepositoryCommands.VCS.Handlers.Merge.ConcurrentGetUnresolvedConflictsCommandHandler.TryHandle";
        
        var __methodArguments = new StringBuilder();
        
        // A null input interpolates as an empty string, so the entry then reads "input = " with
        // nothing after it.
        __methodArguments.Append($"Eldeza.RepositoryCommands.VCS.Merge.GetUnresolvedConflictsCommand input = {input} ");
        
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __methodArguments.ToString());
    
        var __timer = Stopwatch.StartNew();
    
        try
        {
            var __result = __item1.TryHandle(input, out output);
    
            __timer.Stop();
    
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __timer.ElapsedMilliseconds);
    
            return __result;
        }
        catch (Exception __exception)
        {   
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            
            throw; 
        }
    }
}
