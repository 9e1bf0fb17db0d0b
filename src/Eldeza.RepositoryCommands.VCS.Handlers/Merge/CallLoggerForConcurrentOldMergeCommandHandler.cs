/*
 * Wraps a handler for OldMergeCommand with debug logging and timing, and passes its bool result
 * and bool out value straight through. The constructor keeps the supplied object as both handler
 * interfaces. TryHandle logs the input and calls the generic inner handler. It then logs the
 * result with the elapsed time, or logs and rethrows an exception.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Text;
using Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentOldMergeCommandHandler : IConcurrentRepositoryCommandHandler<bool, Eldeza.RepositoryCommands.VCS.Merge.OldMergeCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<bool, Eldeza.RepositoryCommands.VCS.Merge.OldMergeCommand> __item1;
    private readonly ILogger _logger;
    
    [global::Prisarix.Common.CodeConventions.Attributes.UsedImplicitlyAttribute]
    internal CallLoggerForConcurrentOldMergeCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        
        _logger = logger;
    
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<bool, Eldeza.RepositoryCommands.VCS.Merge.OldMergeCommand>)__value;
    }
    
    public bool TryHandle(Eldeza.RepositoryCommands.VCS.Merge.OldMergeCommand input, [MaybeNullWhen(false)] out bool output)
    {
        const string __methodName = "Eldeza.RepositoryCommands.VCS.Handlers.Merge.ConcurrentOldMergeCommandHandler.TryHandle";
        
        var __methodArguments = new StringBuilder();
        
        __methodArguments.Append($"Eldeza.RepositoryCommands.VCS.Merge.OldMergeCommand input = {input} ");
        
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __methodArguments.ToString());
    
        var __timer = Stopwatch.StartNew();
    
        try
        {
            // Only the returned bool is logged afterwards; output, though also a bool here, is
            // passed back without being logged.
            var __result = __item1.TryHandle(input, out output);
    
            __timer.Stop();
    
            // ElapsedMilliseconds is truncated to whole milliseconds, so a call taking 0.7 ms is
            // logged as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __timer.ElapsedMilliseconds);
    
            return __result;
        }
        catch (Exception __exception)
        {   
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            
            // A bare throw rethrows the original exception with its stack trace intact.
            throw; 
        }
    }
}
