/*
 * Wraps another grips mover and logs each GripMoved call around forwarding it unchanged. Before
 * the call, a Debug entry records the method name and every argument. After a successful call, a
 * second Debug entry gives the elapsed milliseconds. If the wrapped call throws, a Warning entry
 * records the exception and the same exception is rethrown, so callers see exactly what the
 * wrapped mover produced.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ServerUtils.Moving.DependencyProviders;

namespace Eldeza.ServerUtils.Moving;

/// <summary>
/// Объект, логирующий вызовы методов <see cref="IConcurrentSpaceObjectGripsMover"/>.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSpaceObjectGripsMover : IConcurrentSpaceObjectGripsMover
{
    /// <summary>
    /// Every call is forwarded to this mover with its arguments untouched.
    /// </summary>
    private readonly IConcurrentSpaceObjectGripsMover _object;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are required; a null throws before any field is assigned.
    /// </summary>
    internal CallLoggerForConcurrentSpaceObjectGripsMover(IConcurrentSpaceObjectGripsMover value, ILogger logger)
    {
Guard.ThrowIf.Argument.IsNull(value);
Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _object = value;
    }

    /// <inheritdoc/>
    public void GripMoved(
        RepositoryWriteAccess repositoryAccess,
        ProductInstanceOrFamilyId id,
        ViewId viewId,
        ConstantList<InstanceGrip> grips,
        TransformationMatrix transform,
        MovedObjectAdditionalParameters additionalParameters)
    {
        // The same fixed name appears in the call, return and failure entries, so they can be
        // matched in the log.
        const string methodName = "Eldeza.ServerUtils.Moving.ConcurrentSpaceObjectGripsMover.GripMoved";
        // Each argument is written with its type name, parameter name and interpolated value, each
        // followed by a space. The string is built before the logger is called, so this work
        // happens whatever the log level.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess {nameof(repositoryAccess)} = {repositoryAccess} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId {nameof(id)} = {id} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(viewId)} = {viewId} ");
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.BasicData.InstanceGrip> {nameof(grips)} = {grips} ");
        arguments.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix {nameof(transform)} = {transform} ");
        arguments.Append($"Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters {nameof(additionalParameters)} = {additionalParameters} ");

        // The method name and argument text are passed as template properties, not concatenated
        // into the message.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // Timing starts only after the arguments are logged, so the elapsed time covers just the
        // wrapped call.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _object.GripMoved(repositoryAccess, id, viewId, grips, transform, additionalParameters);
            // The stopwatch is stopped only on success; the failure path logs no elapsed time.
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception e)
        {
            // The @ prefix asks the logger to keep the exception's structure. The bare throw
            // rethrows it with its original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
        }
    }
}
