/*
 * Wraps four ventilation point providers in proxies that log every call made through the
 * connection-point and length interfaces. Each proxy receives its provider as a plain object and
 * casts it to both interfaces. It forwards each member unchanged through CallLogging.Invoke.
 * Invoke logs the qualified method name and a text rendering of the arguments before the call,
 * then logs either the returned value with the elapsed milliseconds or the exception, which it
 * rethrows. A proxy holds only the wrapped provider and the logger, so results and thrown
 * exceptions pass through untouched.
 */
namespace Eldeza.Ventilation.PointProviders
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Eldeza.EquipmentConnectionPoints;
    using Eldeza.HVAC.ValueObjects;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Prisarix.Collections.WriteProtected.Constant.Set;
    using Prisarix.Common;
    using Prisarix.Common.Logging;
    using Prisarix.Common.ValueObjects.Common;

    /// <summary>
    /// Writes the call, its result and duration, or its exception to the log.
    /// </summary>
    [DebuggerStepThrough]
    internal static class CallLogging
    {
        /// <summary>
        /// Returns exactly what call returns and lets any exception escape after logging it. The
        /// caller supplies the qualified name and a prebuilt argument string, so this helper needs
        /// no knowledge of the wrapped type.
        /// </summary>
        internal static T Invoke<T>(ILogger logger, string methodName, string arguments, Func<T> call)
        {
            // The entry record is written before the stopwatch starts, so the time spent on this
            // log write is not counted in the reported duration.
            logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The stopwatch is stopped before the exit log, so only the forwarded call is
                // timed; a value-type result is boxed when handed to the log call.
                T result = call();
                stopwatch.Stop();
                // ElapsedMilliseconds is a whole number, so a call that finishes in under a
                // millisecond reports 0.
                logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // No duration is logged on failure; the exception object itself is passed as the
                // log argument.
                logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers of the proxy see the same failure as direct callers of the provider.
                throw;
            }
        }
    }

    /// <summary>
    /// Proxy for the linear provider; DebuggerStepThrough makes the debugger step over its members,
    /// landing in the provider instead.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForLinearVentilationEquipmentPointsProvider : IEquipmentConnectionPointsCalculator, IEquipmentLengthCalculator
    {
        /// <summary>
        /// Prefix for every logged name; the member name is appended, giving for example
        /// "Eldeza.Ventilation.PointProviders.LinearVentilationEquipmentPointsProvider.GetLength".
        /// </summary>
        private const string TargetName = "Eldeza.Ventilation.PointProviders.LinearVentilationEquipmentPointsProvider";

        /// <summary>
        /// Both calculator fields point to the same wrapped object, seen through two interfaces.
        /// </summary>
        private readonly IEquipmentConnectionPointsCalculator _pointsCalculator;
        private readonly IEquipmentLengthCalculator _lengthCalculator;
        private readonly ILogger _logger;

        /// <summary>
        /// The Guard checks run before any field is assigned. The value must implement both
        /// interfaces, or one of the casts throws InvalidCastException here rather than on a later
        /// call.
        /// </summary>
        internal CallLoggerForLinearVentilationEquipmentPointsProvider(object value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _pointsCalculator = (IEquipmentConnectionPointsCalculator)value;
            _lengthCalculator = (IEquipmentLengthCalculator)value;
        }

        /// <summary>
        /// Explicit implementation, reachable only through an IEquipmentConnectionPointsCalculator
        /// reference, unlike GetLength and the two properties.
        /// </summary>
        List<EquipmentConnectionPoint> IEquipmentConnectionPointsCalculator.GetPoints(IPredefinedFamilyFacade facade, in TransformationMatrixStruct collectedTransformation)
        {
            // Each segment is the parameter's type and name, then its ToString text and a trailing
            // space. A null facade interpolates as empty text, so the log shows "facade = "
            // followed directly by the next segment.
            string arguments =
                $"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade facade = {facade} " +
                $"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct collectedTransformation = {collectedTransformation} ";
            // A lambda cannot capture an in parameter, so the matrix is copied into a local that
            // the lambda closes over and passes on by in reference.
            TransformationMatrixStruct transformation = collectedTransformation;
            return CallLogging.Invoke(_logger, TargetName + ".GetPoints", arguments, () => _pointsCalculator.GetPoints(facade, in transformation));
        }

        /// <summary>
        /// Forwarded through the length interface view of the same object, with all three arguments
        /// rendered into the log text.
        /// </summary>
        public Distance GetLength(IPredefinedFamilyFacade familyFacade, ConnectionPointTag startTag, ConnectionPointTag endTag)
        {
            string arguments =
                $"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade familyFacade = {familyFacade} " +
                $"Eldeza.HVAC.ValueObjects.ConnectionPointTag startTag = {startTag} " +
                $"Eldeza.HVAC.ValueObjects.ConnectionPointTag endTag = {endTag} ";
            return CallLogging.Invoke(_logger, TargetName + ".GetLength", arguments, () => _lengthCalculator.GetLength(familyFacade, startTag, endTag));
        }

        /// <summary>
        /// Getters log under the CLR accessor name with an empty argument string; each read of the
        /// property makes a new forwarded, logged call.
        /// </summary>
        public Type FamilyFacadeType =>
            CallLogging.Invoke(_logger, TargetName + ".get_FamilyFacadeType", string.Empty, () => _pointsCalculator.FamilyFacadeType);

        /// <summary>
        /// Read from the points calculator view; the set returned by the provider is passed back as
        /// is.
        /// </summary>
        public ConstantSet<ConnectionPointTag> ConnectionPointTags =>
            CallLogging.Invoke(_logger, TargetName + ".get_ConnectionPointTags", string.Empty, () => _pointsCalculator.ConnectionPointTags);
    }

    /// <summary>
    /// Proxy for the tee provider, built the same way as the linear proxy.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForTeeVentilationEquipmentPointsProvider : IEquipmentConnectionPointsCalculator, IEquipmentLengthCalculator
    {
        /// <summary>
        /// Only this prefix distinguishes the tee proxy's log records from the other three proxies.
        /// </summary>
        private const string TargetName = "Eldeza.Ventilation.PointProviders.TeeVentilationEquipmentPointsProvider";

        private readonly IEquipmentConnectionPointsCalculator _pointsCalculator;
        private readonly IEquipmentLengthCalculator _lengthCalculator;
        private readonly ILogger _logger;

        /// <summary>
        /// The same rule applies: the object must implement both interfaces, or construction fails
        /// on a cast.
        /// </summary>
        internal CallLoggerForTeeVentilationEquipmentPointsProvider(object value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _pointsCalculator = (IEquipmentConnectionPointsCalculator)value;
            _lengthCalculator = (IEquipmentLengthCalculator)value;
        }

        List<EquipmentConnectionPoint> IEquipmentConnectionPointsCalculator.GetPoints(IPredefinedFamilyFacade facade, in TransformationMatrixStruct collectedTransformation)
        {
            string arguments =
                $"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade facade = {facade} " +
                $"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct collectedTransformation = {collectedTransformation} ";
            // The same copy is needed because the lambda cannot close over the in parameter.
            TransformationMatrixStruct transformation = collectedTransformation;
            return CallLogging.Invoke(_logger, TargetName + ".GetPoints", arguments, () => _pointsCalculator.GetPoints(facade, in transformation));
        }

        public Distance GetLength(IPredefinedFamilyFacade familyFacade, ConnectionPointTag startTag, ConnectionPointTag endTag)
        {
            string arguments =
                $"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade familyFacade = {familyFacade} " +
                $"Eldeza.HVAC.ValueObjects.ConnectionPointTag startTag = {startTag} " +
                $"Eldeza.HVAC.ValueObjects.ConnectionPointTag endTag = {endTag} ";
            // Length requests reach the provider only through this logged path.
            return CallLogging.Invoke(_logger, TargetName + ".GetLength", arguments, () => _lengthCalculator.GetLength(familyFacade, startTag, endTag));
        }

        public Type FamilyFacadeType =>
            CallLogging.Invoke(_logger, TargetName + ".get_FamilyFacadeType", string.Empty, () => _pointsCalculator.FamilyFacadeType);

        public ConstantSet<ConnectionPointTag> ConnectionPointTags =>
            CallLogging.Invoke(_logger, TargetName + ".get_ConnectionPointTags", string.Empty, () => _pointsCalculator.ConnectionPointTags);
    }

    /// <summary>
    /// Proxy for the diffuser provider, built the same way as the linear proxy.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationDiffuserPointProvider : IEquipmentConnectionPointsCalculator, IEquipmentLengthCalculator
    {
        /// <summary>
        /// Logged names for the diffuser proxy start with this prefix.
        /// </summary>
        private const string TargetName = "Eldeza.Ventilation.PointProviders.VentilationDiffuserPointProvider";

        private readonly IEquipmentConnectionPointsCalculator _pointsCalculator;
        private readonly IEquipmentLengthCalculator _lengthCalculator;
        private readonly ILogger _logger;

        /// <summary>
        /// Guards first, then the two casts of the single wrapped object.
        /// </summary>
        internal CallLoggerForVentilationDiffuserPointProvider(object value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _pointsCalculator = (IEquipmentConnectionPointsCalculator)value;
            _lengthCalculator = (IEquipmentLengthCalculator)value;
        }

        List<EquipmentConnectionPoint> IEquipmentConnectionPointsCalculator.GetPoints(IPredefinedFamilyFacade facade, in TransformationMatrixStruct collectedTransformation)
        {
            string arguments =
                $"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade facade = {facade} " +
                $"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct collectedTransformation = {collectedTransformation} ";
            // A local copy of the in parameter is made so the lambda can pass it by reference.
            TransformationMatrixStruct transformation = collectedTransformation;
            return CallLogging.Invoke(_logger, TargetName + ".GetPoints", arguments, () => _pointsCalculator.GetPoints(facade, in transformation));
        }

        public Distance GetLength(IPredefinedFamilyFacade familyFacade, ConnectionPointTag startTag, ConnectionPointTag endTag)
        {
            string arguments =
                $"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade familyFacade = {familyFacade} " +
                $"Eldeza.HVAC.ValueObjects.ConnectionPointTag startTag = {startTag} " +
                $"Eldeza.HVAC.ValueObjects.ConnectionPointTag endTag = {endTag} ";
            return CallLogging.Invoke(_logger, TargetName + ".GetLength", arguments, () => _lengthCalculator.GetLength(familyFacade, startTag, endTag));
        }

        /// <summary>
        /// Each read logs entry, result and time, like a method call.
        /// </summary>
        public Type FamilyFacadeType =>
            CallLogging.Invoke(_logger, TargetName + ".get_FamilyFacadeType", string.Empty, () => _pointsCalculator.FamilyFacadeType);

        public ConstantSet<ConnectionPointTag> ConnectionPointTags =>
            CallLogging.Invoke(_logger, TargetName + ".get_ConnectionPointTags", string.Empty, () => _pointsCalculator.ConnectionPointTags);
    }

    /// <summary>
    /// Proxy for the plug provider, built the same way as the linear proxy.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationPlugPointsProvider : IEquipmentConnectionPointsCalculator, IEquipmentLengthCalculator
    {
        /// <summary>
        /// Logged names for the plug proxy start with this prefix.
        /// </summary>
        private const string TargetName = "Eldeza.Ventilation.PointProviders.VentilationPlugPointsProvider";

        private readonly IEquipmentConnectionPointsCalculator _pointsCalculator;
        private readonly IEquipmentLengthCalculator _lengthCalculator;
        private readonly ILogger _logger;

        /// <summary>
        /// A provider lacking either interface fails here on a cast.
        /// </summary>
        internal CallLoggerForVentilationPlugPointsProvider(object value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _pointsCalculator = (IEquipmentConnectionPointsCalculator)value;
            _lengthCalculator = (IEquipmentLengthCalculator)value;
        }

        List<EquipmentConnectionPoint> IEquipmentConnectionPointsCalculator.GetPoints(IPredefinedFamilyFacade facade, in TransformationMatrixStruct collectedTransformation)
        {
            string arguments =
                $"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade facade = {facade} " +
                $"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct collectedTransformation = {collectedTransformation} ";
            // A local copy of the in parameter is made so the lambda can pass it by reference.
            TransformationMatrixStruct transformation = collectedTransformation;
            return CallLogging.Invoke(_logger, TargetName + ".GetPoints", arguments, () => _pointsCalculator.GetPoints(facade, in transformation));
        }

        public Distance GetLength(IPredefinedFamilyFacade familyFacade, ConnectionPointTag startTag, ConnectionPointTag endTag)
        {
            string arguments =
                $"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade familyFacade = {familyFacade} " +
                $"Eldeza.HVAC.ValueObjects.ConnectionPointTag startTag = {startTag} " +
                $"Eldeza.HVAC.ValueObjects.ConnectionPointTag endTag = {endTag} ";
            // A failure in the provider's GetLength is logged as a warning and then rethrown to
            // the caller.
            return CallLogging.Invoke(_logger, TargetName + ".GetLength", arguments, () => _lengthCalculator.GetLength(familyFacade, startTag, endTag));
        }

        public Type FamilyFacadeType =>
            CallLogging.Invoke(_logger, TargetName + ".get_FamilyFacadeType", string.Empty, () => _pointsCalculator.FamilyFacadeType);

        /// <summary>
        /// The tag set is logged by its ToString text and returned unchanged.
        /// </summary>
        public ConstantSet<ConnectionPointTag> ConnectionPointTags =>
            CallLogging.Invoke(_logger, TargetName + ".get_ConnectionPointTags", string.Empty, () => _pointsCalculator.ConnectionPointTags);
    }
}
