/*
 * Adds call logging and timing to a handler for StartMergeCommand that yields a
 * MergeInitializationResult. The constructor stores the given object under both handler
 * interfaces. TryHandle logs the input, calls the generic handler, logs its bool result and
 * elapsed milliseconds, and returns the result and out value unchanged. An exception is logged as
 * a warning and rethrown.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Text;
using Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;

/// <summary>
/// DebuggerStepThrough keeps a debugger from stopping inside this wrapper when stepping through a
/// call.
/// </summary>
[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentStartMergeCommandHandler : IConcurrentRepositoryCommandHandler<Eldeza.Collaboration.Merge.Data.MergeInitializationResult, Eldeza.RepositoryCommands.VCS.Merge.StartMergeCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<Eldeza.Collaboration.Merge.Data.MergeInitializationResult, Eldeza.RepositoryCommands.VCS.Merge.StartMergeCommand> __item1;
    private readonly ILogger _logger;
    
    [global::Prisarix.Common.CodeConventions.Attributes.UsedImplicitlyAttribute]
    internal CallLoggerForConcurrentStartMergeCommandHandler(object __value, ILogger logger)
    {
        // Both arguments are guarded before the logger is stored or the casts run.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        
        _logger = logger;
    
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<Eldeza.Collaboration.Merge.Data.MergeInitializationResult, Eldeza.RepositoryCommands.VCS.Merge.StartMergeCommand>)__value;
    }
    
    public bool TryHandle(Eldeza.RepositoryCommands.VCS.Merge.StartMergeCommand input, [MaybeNullWhen(false)] out Eldeza.Collaboration.Merge.Data.MergeInitializationResult output)
    {
        const string __methodName = "Eldeza.RepositoryCommands.VCS.Handlers.Merge.ConcurrentStartMergeCommandHandler.TryHandle";
        
        var __methodArguments = new StringBuilder();
        
        __methodArguments.Append($"Eldeza.RepositoryCommands.VCS.Merge.StartMergeCommand input = {input} ");
        
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __methodArguments.ToString());
    
        var __timer = Stopwatch.StartNew();
    
        try
        {
            var __result = __item1.TryHandle(input, out output);
    
            __timer.Stop();
    
            // The exit log records only the bool, not the MergeInitializationResult placed in
            // output, and it records the time as whole milliseconds, so 2.9 ms logs as 2.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __timer.ElapsedMilliseconds);
    
            return __result;
        }
        catch (Exception __exception)
        {   
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            
            // The bare throw preserves the original stack trace.
            throw; 
        }
    }
}
