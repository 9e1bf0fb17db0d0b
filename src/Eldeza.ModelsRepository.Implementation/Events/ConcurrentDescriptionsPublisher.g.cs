using System.Diagnostics;
using Prisarix.Common.Logging;
using System.Text;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentDescriptionsPublisher : IConcurrentModelChangeDescriptionListener
{
    private readonly IConcurrentModelChangeDescriptionListener __item0;
    private readonly ILogger _logger;
    
    internal CallLoggerForConcurrentDescriptionsPublisher(IConcurrentModelChangeDescriptionListener __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        
        _logger = logger;
        __item0 = __value;
    }

    public void OnModelChanged(Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.Implementation.Events.ModelChangeDescription> changeDescriptions)
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.Events.ConcurrentDescriptionsPublisher.OnModelChanged";
                    
        var stringBuilder = new StringBuilder();
        stringBuilder.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.Implementation.Events.ModelChangeDescription> changeDescriptions = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.OnModelChanged(changeDescriptions);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch(Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    public void OnVCSChanged()
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.Events.ConcurrentDescriptionsPublisher.OnVCSChanged";
                    
        var stringBuilder = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.OnVCSChanged();
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch(Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    public void OnLocalChangesListChanged()
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.Events.ConcurrentDescriptionsPublisher.OnLocalChangesListChanged";
                    
        var stringBuilder = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.OnLocalChangesListChanged();
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch(Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }
}
