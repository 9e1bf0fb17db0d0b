/*
 * Logs and times calls to a handler for TryFinishMergeCommand, where both the return value and the
 * out value are bools. The supplied object is kept as both handler interfaces. TryHandle logs the
 * input, forwards through the generic reference, then logs the returned bool and the elapsed time.
 * On an exception it logs a warning and rethrows.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Text;
using Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentTryFinishMergeCommandHandler : IConcurrentRepositoryCommandHandler<bool, Eldeza.RepositoryCommands.VCS.Merge.TryFinishMergeCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<bool, Eldeza.RepositoryCommands.VCS.Merge.TryFinishMergeCommand> __item1;
    private readonly ILogger _logger;
    
    [global::Prisarix.Common.CodeConventions.Attributes.UsedImplicitlyAttribute]
    internal CallLoggerForConcurrentTryFinishMergeCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        
        _logger = logger;
    
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<bool, Eldeza.RepositoryCommands.VCS.Merge.TryFinishMergeCommand>)__value;
    }
    
    public bool TryHandle(Eldeza.RepositoryCommands.VCS.Merge.TryFinishMergeCommand input, [MaybeNullWhen(false)] out bool output)
    {
        const string __methodName = "Eldeza.RepositoryCommands.VCS.Handlers.Merge.ConcurrentTryFinishMergeCommandHandler.TryHandle";
        
        var __methodArguments = new StringBuilder();
        
        // The input is rendered with its ToString; a null input leaves the text after "input = "
        // empty.
        __methodArguments.Append($"Eldeza.RepositoryCommands.VCS.Merge.TryFinishMergeCommand input = {input} ");
        
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __methodArguments.ToString());
    
        var __timer = Stopwatch.StartNew();
    
        try
        {
            // The returned bool and the out bool are separate values, and the log after this call
            // shows only the returned one.
            var __result = __item1.TryHandle(input, out output);
    
            __timer.Stop();
    
            // No separate entry is written when the result is false; only an exception produces
            // the warning entry.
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
