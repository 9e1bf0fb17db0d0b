/*
 * Wraps an IToStringConverter so that every call to Convert and every read of Type is logged,
 * timed and then forwarded unchanged. Eleven sealed classes share one shape. The constructor takes
 * the inner converter and a logger and stores both in readonly fields. Each member logs a Debug
 * entry with a fixed method name and its arguments, starts a Stopwatch and calls the inner
 * converter. It then logs the result and the elapsed milliseconds at Debug, or logs a Warning with
 * the exception and rethrows it. Instances share no state, and the wrappers differ only in the
 * method-name literals they log.
 */
namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.Interceptors;
    using Prisarix.Common.Logging;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this wrapper's members, so stepping into
    /// Convert or Type goes past the logging code instead of walking through it line by line.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForSpeedPressurePairCollectionToStringConverter : IToStringConverter
    {
        /// <summary>
        /// Takes the converter to forward to and the logger to write to, and holds references to
        /// both for its whole lifetime, since both fields are readonly.
        /// </summary>
        internal CallLoggerForSpeedPressurePairCollectionToStringConverter(
            IToStringConverter @__value,
            ILogger logger)
        {
            // Both arguments are checked by the Guard calls before either field is assigned, and
            // the members below dereference both fields with no null checks of their own.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            this.__item0 = @__value;
        }

        /// <summary>
        /// Returns exactly what the wrapped converter returns for the same argument; the wrapper
        /// adds only log entries and neither alters the value nor swallows an exception.
        /// </summary>
        public string Convert(object @object)
        {
            // Fixed text used as the MethodName value in all three log entries of this method; it
            // is a literal, so it stays the same whatever converter instance is held in __item0.
            const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.SpeedPressurePairCollectionToStringConverter.Convert";

            var arguments = new StringBuilder();
            // The interpolation calls ToString on the argument here, before the entry is logged
            // and outside the try block, so this cost is paid even when Debug output is off. An
            // exception thrown by that ToString escapes with no Warning entry and never reaches
            // the wrapped converter. A null argument renders as empty, giving "object object = ".
            arguments.Append(
                $"object object = {@object} ");

            // The entry is logged before timing starts, so the time spent writing this entry is
            // not counted in the elapsed figure.
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                arguments.ToString());

            // Started after the entry log and stopped right after the inner call returns, so the
            // measured span covers the wrapped Convert and little else.
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = __item0.Convert(@object);

                // Stopped before the result is logged so that the logging call is not timed; on
                // the exception path the watch is never stopped or read, and no elapsed time is
                // recorded.
                stopwatch.Stop();

                // ElapsedMilliseconds is a whole number that truncates, so a call taking 0.9 ms is
                // logged as 0 and one taking 12.7 ms is logged as 12.
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception exception)
            {
                // Any exception from the inner call is recorded at Warning level under the same
                // method name, so a failed call leaves a Debug entry followed by a Warning entry.
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                // A bare throw rethrows the caught exception with its original stack trace, so
                // callers see the wrapped converter's failure as if no wrapper were in between.
                throw;
            }
        }

        /// <summary>
        /// Forwards the wrapped converter's Type using the same log-and-time sequence as Convert.
        /// </summary>
        public Type Type
        {
            get
            {
                const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.SpeedPressurePairCollectionToStringConverter.get_Type";

                // The getter has no arguments, so this builder stays empty and the entry log,
                // which uses the same template as Convert, shows an empty Arguments value.
                var arguments = new StringBuilder();
                _logger.Debug(
                    "{MethodName} is called {Arguments}",
                    methodName,
                    arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    // Reading the property runs the inner converter's getter, so the read sits
                    // inside the try and is timed and logged like a method call.
                    var returnValue = __item0.Type;

                    stopwatch.Stop();

                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue,
                        stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch(Exception exception)
                {
                    _logger.Warning(
                        "{MethodName} throws {@Exception}",
                        methodName,
                        exception);

                    throw;
                }
            }
        }

        /// <summary>
        /// The converter that every call is forwarded to; it is assigned once, in the constructor,
        /// after the Guard check.
        /// </summary>
        private readonly IToStringConverter __item0;
        /// <summary>
        /// Receives the Debug entries and Warning entries written by both members.
        /// </summary>
        private readonly ILogger _logger;
    }

    /// <summary>
    /// Same logging wrapper as the one above, recording calls under the SpeedToStringConverter
    /// method names.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForSpeedToStringConverter : IToStringConverter
    {
        internal CallLoggerForSpeedToStringConverter(
            IToStringConverter @__value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            this.__item0 = @__value;
        }

        public string Convert(object @object)
        {
            // The logged name is a literal fixed per wrapper class; if the wrapped converter is of
            // some other type, the log still shows this name.
            const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.SpeedToStringConverter.Convert";

            var arguments = new StringBuilder();
            // For example, an argument whose ToString yields "12 km/h" produces the Arguments
            // value "object object = 12 km/h ", trailing space included.
            arguments.Append(
                $"object object = {@object} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The only forwarded call; nothing before it changes the argument, so the inner
                // converter receives the caller's object as given.
                var returnValue = __item0.Convert(@object);

                stopwatch.Stop();

                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                // The rethrow keeps the exception's type, so a caller that catches a specific
                // exception from the inner converter still catches it through this wrapper.
                throw;
            }
        }

        public Type Type
        {
            get
            {
                const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.SpeedToStringConverter.get_Type";

                // Left empty, so Arguments renders as an empty string in the getter's entry log.
                var arguments = new StringBuilder();
                _logger.Debug(
                    "{MethodName} is called {Arguments}",
                    methodName,
                    arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    var returnValue = __item0.Type;

                    stopwatch.Stop();

                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue,
                        stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch(Exception exception)
                {
                    _logger.Warning(
                        "{MethodName} throws {@Exception}",
                        methodName,
                        exception);

                    throw;
                }
            }
        }

        /// <summary>
        /// Readonly, so a given wrapper forwards to the same inner instance for as long as it
        /// exists.
        /// </summary>
        private readonly IToStringConverter __item0;
        private readonly ILogger _logger;
    }

    /// <summary>
    /// Logging and timing wrapper whose entries carry the SquareMeterToStringConverter method
    /// names.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForSquareMeterToStringConverter : IToStringConverter
    {
        /// <summary>
        /// Parameters come in the order inner converter, then logger, the same as every other
        /// wrapper in this namespace.
        /// </summary>
        internal CallLoggerForSquareMeterToStringConverter(
            IToStringConverter @__value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            this.__item0 = @__value;
        }

        public string Convert(object @object)
        {
            const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.SquareMeterToStringConverter.Convert";

            var arguments = new StringBuilder();
            arguments.Append(
                $"object object = {@object} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                arguments.ToString());

            // StartNew creates and starts a fresh watch for each call, so concurrent calls on one
            // wrapper keep separate timing and do not share a stopwatch.
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = __item0.Convert(@object);

                stopwatch.Stop();

                // A successful call yields exactly two Debug entries: this one and the entry log
                // above it.
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception exception)
            {
                // The exception object itself is passed as a template argument, not only its
                // message, so the logger receives the full exception.
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                throw;
            }
        }

        public Type Type
        {
            get
            {
                const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.SquareMeterToStringConverter.get_Type";

                var arguments = new StringBuilder();
                _logger.Debug(
                    "{MethodName} is called {Arguments}",
                    methodName,
                    arguments.ToString());

                // The getter is timed by the same rule as Convert: start after the entry log, stop
                // before the result log.
                var stopwatch = Stopwatch.StartNew();

                try
                {
                    var returnValue = __item0.Type;

                    stopwatch.Stop();

                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue,
                        stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch(Exception exception)
                {
                    _logger.Warning(
                        "{MethodName} throws {@Exception}",
                        methodName,
                        exception);

                    throw;
                }
            }
        }

        private readonly IToStringConverter __item0;
        private readonly ILogger _logger;
    }

    /// <summary>
    /// Wraps the converter logged as StringToStringConverter, with the same entry, result and
    /// failure logging.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForStringToStringConverter : IToStringConverter
    {
        internal CallLoggerForStringToStringConverter(
            IToStringConverter @__value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            // The order of these two assignments makes no difference, because both arguments have
            // already gone through the Guard checks.
            _logger = logger;
            this.__item0 = @__value;
        }

        public string Convert(object @object)
        {
            const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.StringToStringConverter.Convert";

            var arguments = new StringBuilder();
            // A string argument appears verbatim after the equals sign, so an empty string gives
            // "object object =  " with two spaces before the end.
            arguments.Append(
                $"object object = {@object} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = __item0.Convert(@object);

                stopwatch.Stop();

                // The returned string is logged and then handed back as is, so a null result from
                // the inner converter is both logged and returned as null.
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                // On failure there is no other exit: the method either returns the inner value or
                // rethrows.
                throw;
            }
        }

        public Type Type
        {
            get
            {
                const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.StringToStringConverter.get_Type";

                var arguments = new StringBuilder();
                _logger.Debug(
                    "{MethodName} is called {Arguments}",
                    methodName,
                    arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    // Reads Type from the wrapped converter; the wrapper has no Type value of its
                    // own.
                    var returnValue = __item0.Type;

                    stopwatch.Stop();

                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue,
                        stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch(Exception exception)
                {
                    _logger.Warning(
                        "{MethodName} throws {@Exception}",
                        methodName,
                        exception);

                    throw;
                }
            }
        }

        private readonly IToStringConverter __item0;
        private readonly ILogger _logger;
    }

    /// <summary>
    /// Temperature wrapper, identical in forwarding and differing only in the logged method names.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForTemperatureToStringConverter : IToStringConverter
    {
        internal CallLoggerForTemperatureToStringConverter(
            IToStringConverter @__value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            this.__item0 = @__value;
        }

        public string Convert(object @object)
        {
            const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.TemperatureToStringConverter.Convert";

            var arguments = new StringBuilder();
            arguments.Append(
                $"object object = {@object} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                arguments.ToString());

            // Timing starts only after the argument text has been built and logged.
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = __item0.Convert(@object);

                stopwatch.Stop();

                // Example: if the inner Convert returns "21 °C" after 3.4 ms, this entry carries
                // the method name, "21 °C" and 3.
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                // Rethrows so that the caller sees the same failure as it would from the wrapped
                // converter called directly.
                throw;
            }
        }

        public Type Type
        {
            get
            {
                const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.TemperatureToStringConverter.get_Type";

                var arguments = new StringBuilder();
                _logger.Debug(
                    "{MethodName} is called {Arguments}",
                    methodName,
                    arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    // Any exception from this read is logged by the catch below under the get_Type
                    // name.
                    var returnValue = __item0.Type;

                    stopwatch.Stop();

                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue,
                        stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch(Exception exception)
                {
                    _logger.Warning(
                        "{MethodName} throws {@Exception}",
                        methodName,
                        exception);

                    throw;
                }
            }
        }

        private readonly IToStringConverter __item0;
        private readonly ILogger _logger;
    }

    /// <summary>
    /// Time wrapper, following the same log, time, forward and rethrow sequence as the others.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForTimeToStringConverter : IToStringConverter
    {
        internal CallLoggerForTimeToStringConverter(
            IToStringConverter @__value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            this.__item0 = @__value;
        }

        public string Convert(object @object)
        {
            const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.TimeToStringConverter.Convert";

            var arguments = new StringBuilder();
            arguments.Append(
                $"object object = {@object} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // If the inner converter throws, control jumps straight to the catch, skipping
                // Stop and the result entry.
                var returnValue = __item0.Convert(@object);

                stopwatch.Stop();

                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception exception)
            {
                // The Warning entry carries no elapsed time, so a failure's duration is not
                // visible in the log.
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                throw;
            }
        }

        public Type Type
        {
            get
            {
                // get_Type is the accessor name used in the logged text for the Type property.
                const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.TimeToStringConverter.get_Type";

                var arguments = new StringBuilder();
                _logger.Debug(
                    "{MethodName} is called {Arguments}",
                    methodName,
                    arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    var returnValue = __item0.Type;

                    stopwatch.Stop();

                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue,
                        stopwatch.ElapsedMilliseconds);

                    // Hands back the inner Type unchanged after it has been logged.
                    return returnValue;
                }
                catch(Exception exception)
                {
                    _logger.Warning(
                        "{MethodName} throws {@Exception}",
                        methodName,
                        exception);

                    throw;
                }
            }
        }

        private readonly IToStringConverter __item0;
        private readonly ILogger _logger;
    }

    /// <summary>
    /// TransformationMatrix wrapper with the same forwarding and logging behaviour.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForTransformationMatrixToStringConverter : IToStringConverter
    {
        internal CallLoggerForTransformationMatrixToStringConverter(
            IToStringConverter @__value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            this.__item0 = @__value;
        }

        public string Convert(object @object)
        {
            const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.TransformationMatrixToStringConverter.Convert";

            var arguments = new StringBuilder();
            // Whatever ToString yields for the argument, however long, goes whole into the
            // Arguments value, because the builder shortens nothing.
            arguments.Append(
                $"object object = {@object} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = __item0.Convert(@object);

                stopwatch.Stop();

                // The full returned string is passed to the logger as ReturnValue, with no
                // shortening by this code.
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                throw;
            }
        }

        public Type Type
        {
            get
            {
                const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.TransformationMatrixToStringConverter.get_Type";

                var arguments = new StringBuilder();
                // The entry log is written before the Type read, so it appears even if the read
                // then throws.
                _logger.Debug(
                    "{MethodName} is called {Arguments}",
                    methodName,
                    arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    var returnValue = __item0.Type;

                    stopwatch.Stop();

                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue,
                        stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch(Exception exception)
                {
                    _logger.Warning(
                        "{MethodName} throws {@Exception}",
                        methodName,
                        exception);

                    throw;
                }
            }
        }

        private readonly IToStringConverter __item0;
        private readonly ILogger _logger;
    }

    /// <summary>
    /// Uint wrapper, logged under the UintToStringConverter method names.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForUintToStringConverter : IToStringConverter
    {
        internal CallLoggerForUintToStringConverter(
            IToStringConverter @__value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            this.__item0 = @__value;
        }

        public string Convert(object @object)
        {
            const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.UintToStringConverter.Convert";

            var arguments = new StringBuilder();
            // A boxed uint 42 renders here as "object object = 42 ".
            arguments.Append(
                $"object object = {@object} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = __item0.Convert(@object);

                stopwatch.Stop();

                // The result entry is written only after the stopwatch has stopped, so the logged
                // figure excludes this call.
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                throw;
            }
        }

        public Type Type
        {
            get
            {
                const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.UintToStringConverter.get_Type";

                var arguments = new StringBuilder();
                _logger.Debug(
                    "{MethodName} is called {Arguments}",
                    methodName,
                    arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    var returnValue = __item0.Type;

                    stopwatch.Stop();

                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue,
                        stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch(Exception exception)
                {
                    _logger.Warning(
                        "{MethodName} throws {@Exception}",
                        methodName,
                        exception);

                    // Rethrow with the original stack trace intact.
                    throw;
                }
            }
        }

        private readonly IToStringConverter __item0;
        private readonly ILogger _logger;
    }

    /// <summary>
    /// UrlString wrapper, same sequence and differing only in the logged method names.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForUrlStringToStringConverter : IToStringConverter
    {
        internal CallLoggerForUrlStringToStringConverter(
            IToStringConverter @__value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            this.__item0 = @__value;
        }

        public string Convert(object @object)
        {
            const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.UrlStringToStringConverter.Convert";

            var arguments = new StringBuilder();
            // The argument's ToString text is placed into the entry log as is, with no escaping by
            // this code.
            arguments.Append(
                $"object object = {@object} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = __item0.Convert(@object);

                stopwatch.Stop();

                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                // Rethrows so that callers of the wrapper observe the inner converter's failure
                // directly.
                throw;
            }
        }

        public Type Type
        {
            get
            {
                const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.UrlStringToStringConverter.get_Type";

                var arguments = new StringBuilder();
                _logger.Debug(
                    "{MethodName} is called {Arguments}",
                    methodName,
                    arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    var returnValue = __item0.Type;

                    stopwatch.Stop();

                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue,
                        stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch(Exception exception)
                {
                    _logger.Warning(
                        "{MethodName} throws {@Exception}",
                        methodName,
                        exception);

                    throw;
                }
            }
        }

        private readonly IToStringConverter __item0;
        private readonly ILogger _logger;
    }

    /// <summary>
    /// Vector3 wrapper; forwards both members and logs them under the Vector3ToStringConverter
    /// names.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVector3ToStringConverter : IToStringConverter
    {
        internal CallLoggerForVector3ToStringConverter(
            IToStringConverter @__value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            this.__item0 = @__value;
        }

        public string Convert(object @object)
        {
            const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.Vector3ToStringConverter.Convert";

            var arguments = new StringBuilder();
            arguments.Append(
                $"object object = {@object} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The inner Convert call is the only timed work; argument formatting and entry
                // logging happen before timing starts.
                var returnValue = __item0.Convert(@object);

                stopwatch.Stop();

                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                throw;
            }
        }

        public Type Type
        {
            get
            {
                const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.Vector3ToStringConverter.get_Type";

                var arguments = new StringBuilder();
                _logger.Debug(
                    "{MethodName} is called {Arguments}",
                    methodName,
                    arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    // Any value the inner getter returns, including null, is logged and then
                    // returned unchanged.
                    var returnValue = __item0.Type;

                    stopwatch.Stop();

                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue,
                        stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch(Exception exception)
                {
                    _logger.Warning(
                        "{MethodName} throws {@Exception}",
                        methodName,
                        exception);

                    throw;
                }
            }
        }

        private readonly IToStringConverter __item0;
        private readonly ILogger _logger;
    }

    /// <summary>
    /// Voltage wrapper, forwarding Convert and Type with the same entry, result and failure
    /// logging.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVoltageToStringConverter : IToStringConverter
    {
        internal CallLoggerForVoltageToStringConverter(
            IToStringConverter @__value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            this.__item0 = @__value;
        }

        public string Convert(object @object)
        {
            const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.VoltageToStringConverter.Convert";

            var arguments = new StringBuilder();
            arguments.Append(
                $"object object = {@object} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = __item0.Convert(@object);

                stopwatch.Stop();

                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopwatch.ElapsedMilliseconds);

                // On success this returns the inner converter's string, so output through the
                // wrapper matches a direct call.
                return returnValue;
            }
            catch(Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                throw;
            }
        }

        public Type Type
        {
            get
            {
                const string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.VoltageToStringConverter.get_Type";

                var arguments = new StringBuilder();
                _logger.Debug(
                    "{MethodName} is called {Arguments}",
                    methodName,
                    arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    var returnValue = __item0.Type;

                    stopwatch.Stop();

                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue,
                        stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch(Exception exception)
                {
                    _logger.Warning(
                        "{MethodName} throws {@Exception}",
                        methodName,
                        exception);

                    // The exception propagates after the Warning entry; nothing in this wrapper
                    // recovers from it.
                    throw;
                }
            }
        }

        /// <summary>
        /// Inner converter reached by both Convert and Type.
        /// </summary>
        private readonly IToStringConverter __item0;
        /// <summary>
        /// Logger shared by both members of this wrapper instance.
        /// </summary>
        private readonly ILogger _logger;
    }
}
