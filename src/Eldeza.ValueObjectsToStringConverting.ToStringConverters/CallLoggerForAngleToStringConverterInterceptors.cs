/*
 * Each member logs its call at debug level, times the inner converter's call with a stopwatch, and
 * logs the result with the elapsed milliseconds. On failure it logs a warning carrying the
 * exception and then rethrows that exception unchanged.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

partial class CallLoggerForAngleToStringConverter
{
    public string Convert(object @object)
    {
        var methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.AngleToStringConverter.Convert";

        // The argument text reads "object object = <value> " because nameof(@object) yields
        // "object". A null argument interpolates as nothing.
        var arguments = new StringBuilder();
        arguments
            .Append($"object {nameof(@object)} = {@object} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // The stopwatch starts after the first log call, so the measured time covers only the
        // inner call.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = _toStringConverter.Convert(@object);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName,
                returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            // No elapsed time is logged on this path, and the bare throw keeps the original stack
            // trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    public Type Type
    {
        get
        {
            var methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.AngleToStringConverter.get_Type";

            // The getter takes no arguments, so the logged argument text is always an empty
            // string.
            var arguments = new StringBuilder();
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = _toStringConverter.Type;

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName,
                    returnValue, stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }
        }
    }
}
