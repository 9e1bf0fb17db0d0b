/*
 * Wraps another reimport strategy map provider to add logging around each call. Each call is
 * logged at debug level with the method name and both arguments. The call is then forwarded, and
 * the wrapped type's ProvideAsync is checked for AsyncStateMachineAttribute, with an error logged
 * if that attribute is missing. Exceptions thrown synchronously by the forwarded call are logged
 * as errors and rethrown. Faults that happen later inside the returned task pass through unlogged,
 * because the task is returned without being awaited.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Cloning.Data;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.CadCommands.Common;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForReimportStrategyMapProvider : IReimportStrategyMapProvider
{
    private readonly IReimportStrategyMapProvider _decorated;
    private readonly ILogger _logger;

    internal CallLoggerForReimportStrategyMapProvider(IReimportStrategyMapProvider decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _decorated = decorated;
    }

    public CadTask<Fallible<Optional<ReimportStrategyMap>>> ProvideAsync(
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        ConstantList<InstanceId> importedIds)
    {
        // The logged name is fixed as the wrapped implementation's method, not this wrapper's.
        const string methodName = "Eldeza.CadCommands.Common.ReimportStrategyMapProvider.ProvideAsync";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ExternalReadAccessRepositoryDescriptor repositoryDescriptor = {repositoryDescriptor} ");
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.InstanceId> importedIds = {importedIds} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        try
        {
            var result = _decorated.ProvideAsync(repositoryDescriptor, importedIds);
            // The lookup matches the exact parameter types. If no such method is found, it returns
            // null and the async check is skipped.
            var method = _decorated.GetType().GetMethod(nameof(ProvideAsync), new[] { typeof(ExternalReadAccessRepositoryDescriptor), typeof(ConstantList<InstanceId>) });
            if (method != null && !Attribute.IsDefined(method, typeof(AsyncStateMachineAttribute)))
                _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace.
            throw;
        }
    }
}
