/*
 * Wraps an IConcurrentPredefinedFamilySpaceObjectGripsMover so that each GripMoved call is logged
 * around a forward to the wrapped instance. A debug entry with all four arguments is written
 * first. After a normal return a second debug entry gives the elapsed milliseconds; if the call
 * throws, a warning carries the exception, which is then rethrown. The only state is the inner
 * instance and the logger, and neither the arguments nor the outcome are changed.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using static Guard.ThrowIf;

namespace Eldeza.ServerUtils.Moving;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPredefinedFamilySpaceObjectGripsMover : IConcurrentPredefinedFamilySpaceObjectGripsMover
{
    private readonly IConcurrentPredefinedFamilySpaceObjectGripsMover __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentPredefinedFamilySpaceObjectGripsMover(IConcurrentPredefinedFamilySpaceObjectGripsMover __value, ILogger logger)
    {
        Argument.IsNull<IConcurrentPredefinedFamilySpaceObjectGripsMover>(__value, nameof(__value));
        Argument.IsNull<ILogger>(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public void GripMoved(RepositoryWriteAccess repositoryAccess, FamilyId familyId, TransformationMatrix transform, MovedObjectAdditionalParameters additionalParameters)
    {
        const string prefix = "Eldeza.ServerUtils.Moving.ConcurrentPredefinedFamilySpaceObjectGripsMover.GripMoved";
        // The argument text is built by string interpolation on every call, before the Debug call,
        // so each argument's ToString runs whatever the logger does with the entry afterwards. A
        // null argument shows as an empty value.
        var argumentStrings = new StringBuilder();
        argumentStrings.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        argumentStrings.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
        argumentStrings.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transform = {transform} ");
        argumentStrings.Append($"Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters additionalParameters = {additionalParameters} ");
        _logger.Debug("{MethodName} is called {Arguments}", prefix, argumentStrings.ToString());
        // The stopwatch starts only after the entry log, so the reported time covers just the
        // inner call.
        var stopwatch = Stopwatch.StartNew();
        try 
        { 
            __item0.GripMoved(repositoryAccess, familyId, transform, additionalParameters);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", prefix, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", prefix, ex);
            // throw; rethrows the same exception with its original stack trace. No elapsed time is
            // reported on this path.
            throw;
        }
    }
}
