/*
 * Wraps a handler for RollbackToPreviousConflictsPackCommand so that each call is logged before
 * and after and timed with a Stopwatch. One constructor argument is cast to both handler
 * interfaces. TryHandle sends the input through the generic one and returns its bool and out value
 * as they are. When the inner call throws, it logs a warning and rethrows.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Text;
using Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentRollbackToPreviousConflictsPackCommandHandler : IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.RepositoryCommands.VCS.Merge.RollbackToPreviousConflictsPackCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.RepositoryCommands.VCS.Merge.RollbackToPreviousConflictsPackCommand> __item1;
    private readonly ILogger _logger;
    
    [global::Prisarix.Common.CodeConventions.Attributes.UsedImplicitlyAttribute]
    internal CallLoggerForConcurrentRollbackToPreviousConflictsPackCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        
        _logger = logger;
    
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        // Since both casts apply to the one object, a handler that implements only one of the
        // interfaces makes construction throw InvalidCastException.
        __item1 = (IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.RepositoryCommands.VCS.Merge.RollbackToPreviousConflictsPackCommand>)__value;
    }
    
    public bool TryHandle(Eldeza.RepositoryCommands.VCS.Merge.RollbackToPreviousConflictsPackCommand input, [MaybeNullWhen(false)] out Eldeza.RepositoryCommands.Base.EmptyOutput output)
    {
        const string __methodName = "Eldeza.RepositoryCommands.VCS.Handlers.Merge.ConcurrentRollbackToPreviousConflictsPackCommandHandler.TryHandle";
        
        var __methodArguments = new StringBuilder();
        
        // The input's ToString result is what appears in the log; a null input shows as nothing
        // after "input = ".
        __methodArguments.Append($"Eldeza.RepositoryCommands.VCS.Merge.RollbackToPreviousConflictsPackCommand input = {input} ");
        
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __methodArguments.ToString());
    
        var __timer = Stopwatch.StartNew();
    
        try
        {
            var __result = __item1.TryHandle(input, out output);
    
            // The timer is stopped before logging, so the cost of writing the exit entry is not
            // counted.
            __timer.Stop();
    
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __timer.ElapsedMilliseconds);
    
            return __result;
        }
        catch (Exception __exception)
        {   
            // The warning is logged inside the catch, before the rethrow, so it is written even if
            // the caller later swallows the exception.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            
            throw; 
        }
    }
}
