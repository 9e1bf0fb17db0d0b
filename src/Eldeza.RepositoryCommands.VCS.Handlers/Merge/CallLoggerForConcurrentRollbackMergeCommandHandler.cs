/*
 * Logs and times calls to a handler for RollbackMergeCommand without changing its behaviour. The
 * constructor holds the one supplied object as both the plain and the generic handler interface.
 * TryHandle logs the input at debug level, forwards to the generic reference and logs the bool
 * result with the elapsed time. On an exception it logs a warning and rethrows.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Text;
using Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentRollbackMergeCommandHandler : IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.RepositoryCommands.VCS.Merge.RollbackMergeCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.RepositoryCommands.VCS.Merge.RollbackMergeCommand> __item1;
    private readonly ILogger _logger;
    
    [global::Prisarix.Common.CodeConventions.Attributes.UsedImplicitlyAttribute]
    internal CallLoggerForConcurrentRollbackMergeCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        
        _logger = logger;
    
        // The casts throw InvalidCastException if the object lacks either interface, so a
        // mismatched handler fails at construction rather than at the first call.
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.RepositoryCommands.VCS.Merge.RollbackMergeCommand>)__value;
    }
    
    public bool TryHandle(Eldeza.RepositoryCommands.VCS.Merge.RollbackMergeCommand input, [MaybeNullWhen(false)] out Eldeza.RepositoryCommands.Base.EmptyOutput output)
    {
        // The logged name is this fixed string, not derived at run time, so renaming the inner
        // handler leaves it unchanged.
        const string __methodName = "Eldeza.RepositoryCommands.VCS.Handlers.Merge.ConcurrentRollbackMergeCommandHandler.TryHandle";
        
        var __methodArguments = new StringBuilder();
        
        __methodArguments.Append($"Eldeza.RepositoryCommands.VCS.Merge.RollbackMergeCommand input = {input} ");
        
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __methodArguments.ToString());
    
        var __timer = Stopwatch.StartNew();
    
        try
        {
            // Whatever the inner handler assigns to output goes back to the caller untouched.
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
