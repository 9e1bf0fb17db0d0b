/*
 * Convert and the Type getter each log a debug entry on call, time only the inner converter's
 * call, then log its result and elapsed milliseconds. If the inner call throws, they log a warning
 * with the exception and rethrow it unchanged.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

partial class CallLoggerForAreaToStringConverter
{
    public string Convert(object @object)
    {
        var methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.AreaToStringConverter.Convert";

        // Because nameof(@object) yields "object", the logged text reads "object object = <value>
        // ", and a null argument leaves the value part empty.
        var arguments = new StringBuilder();
        arguments
            .Append($"object {nameof(@object)} = {@object} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // The stopwatch starts after the call log, so logging time is not counted in the reported
        // milliseconds.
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
            // The elapsed time is not reported when the call throws; the bare throw preserves the
            // original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    public Type Type
    {
        get
        {
            var methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.AreaToStringConverter.get_Type";

            // Nothing is appended here, so this entry always logs an empty argument text.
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
