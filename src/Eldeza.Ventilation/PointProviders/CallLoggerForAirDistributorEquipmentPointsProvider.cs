/*
 * Wraps an air distributor points provider, which is passed in as a plain object, and logs every
 * call made through the points and length interfaces. Each member follows one pattern. It writes a
 * debug entry with the method name and its arguments, then times the forwarded call with a
 * stopwatch. It then writes a second debug entry with the result and the elapsed milliseconds, and
 * returns that result unchanged. If the wrapped call throws, a warning with the exception is
 * written and the same exception is rethrown. The logger and the wrapped object are fixed at
 * construction and shared by all members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.PointProviders;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForAirDistributorEquipmentPointsProvider : IEquipmentConnectionPointsCalculator, IEquipmentLengthCalculator
{
    private readonly IEquipmentConnectionPointsCalculator _pointsCalculator;
    private readonly IEquipmentLengthCalculator _lengthCalculator;
    private readonly ILogger _logger;

    /// <summary>
    /// Both null checks run before any cast. The object is then cast to each interface, so an
    /// object that lacks either interface fails here with an invalid cast rather than on a later
    /// call.
    /// </summary>
    internal CallLoggerForAirDistributorEquipmentPointsProvider(object decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _pointsCalculator = (IEquipmentConnectionPointsCalculator)decorated;
        _lengthCalculator = (IEquipmentLengthCalculator)decorated;
    }

    /// <summary>
    /// This method is implemented explicitly, so this logging path is reached only through the
    /// interface. The transformation is passed on by reference, just as it came in.
    /// </summary>
    List<EquipmentConnectionPoint> IEquipmentConnectionPointsCalculator.GetPoints(IPredefinedFamilyFacade facade,
        in TransformationMatrixStruct collectedTransformation)
    {
        // The logged name is that of the wrapped provider, not of this proxy, so log entries read
        // as calls to the provider itself.
        const string methodName = "Eldeza.Ventilation.PointProviders.AirDistributorEquipmentPointsProvider.GetPoints";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade facade = {facade} ");
        arguments.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct collectedTransformation = {collectedTransformation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _pointsCalculator.GetPoints(facade, in collectedTransformation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace, so callers see the wrapped provider's
            // failure as if there were no proxy.
            throw;
        }
    }

    /// <summary>
    /// This method is public as well as part of the length interface. It forwards to the same
    /// object through its length view.
    /// </summary>
    public Distance GetLength(IPredefinedFamilyFacade familyFacade, ConnectionPointTag startTag,
        ConnectionPointTag endTag)
    {
        const string methodName = "Eldeza.Ventilation.PointProviders.AirDistributorEquipmentPointsProvider.GetLength";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade familyFacade = {familyFacade} ");
        arguments.Append($"Eldeza.HVAC.ValueObjects.ConnectionPointTag startTag = {startTag} ");
        arguments.Append($"Eldeza.HVAC.ValueObjects.ConnectionPointTag endTag = {endTag} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _lengthCalculator.GetLength(familyFacade, startTag, endTag);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Both getters take no arguments, so their "is called" entries carry an empty argument string.
    /// The value is read from the points view of the wrapped object.
    /// </summary>
    public Type FamilyFacadeType
    {
        get
        {
            const string methodName =
                "Eldeza.Ventilation.PointProviders.AirDistributorEquipmentPointsProvider.get_FamilyFacadeType";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _pointsCalculator.FamilyFacadeType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                    stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Passes the wrapped provider's tag set through after logging it as the return value.
    /// </summary>
    public ConstantSet<ConnectionPointTag> ConnectionPointTags
    {
        get
        {
            const string methodName =
                "Eldeza.Ventilation.PointProviders.AirDistributorEquipmentPointsProvider.get_ConnectionPointTags";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _pointsCalculator.ConnectionPointTags;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                    stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
