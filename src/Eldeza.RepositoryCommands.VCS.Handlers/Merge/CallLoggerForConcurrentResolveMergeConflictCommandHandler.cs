/*
 * Adds debug logging and timing around a handler for ResolveMergeConflictCommand whose out value
 * is EmptyOutput. The wrapped object is stored under both handler interfaces. TryHandle forwards
 * to the generic one between an entry log with the input and an exit log with the bool result and
 * elapsed milliseconds. Exceptions are logged as warnings and rethrown.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Text;
using Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentResolveMergeConflictCommandHandler : IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.RepositoryCommands.VCS.Merge.ResolveMergeConflictCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.RepositoryCommands.VCS.Merge.ResolveMergeConflictCommand> __item1;
    private readonly ILogger _logger;
    
    [global::Prisarix.Common.CodeConventions.Attributes.UsedImplicitlyAttribute]
    internal CallLoggerForConcurrentResolveMergeConflictCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        // Both guard checks run before any field is assigned.
        Guard.ThrowIf.Argument.IsNull(logger);
        
        _logger = logger;
    
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.RepositoryCommands.VCS.Merge.ResolveMergeConflictCommand>)__value;
    }
    
    public bool TryHandle(Eldeza.RepositoryCommands.VCS.Merge.ResolveMergeConflictCommand input, [MaybeNullWhen(false)] out Eldeza.RepositoryCommands.Base.EmptyOutput output)
    {
        const string __methodName = "Eldeza.RepositoryCommands.VCS.Handlers.Merge.ConcurrentResolveMergeConflictCommandHandler.TryHandle";
        
        var __methodArguments = new StringBuilder();
        
        __methodArguments.Append($"Eldeza.RepositoryCommands.VCS.Merge.ResolveMergeConflictCommand input = {input} ");
        
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __methodArguments.ToString());
    
        // The stopwatch starts after the entry log is written, so the measured time covers the
        // inner call alone.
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
            // On a throw the exit log is never reached, so no elapsed time is recorded; this
            // warning carries the method name and the exception object instead.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            
            // The bare throw keeps the original stack trace, so callers see the exception exactly
            // as the inner handler raised it.
            throw; 
        }
    }
}
