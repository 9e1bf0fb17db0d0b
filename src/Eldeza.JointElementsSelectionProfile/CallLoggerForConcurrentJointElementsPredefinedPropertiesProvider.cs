/*
 * Wraps an IConcurrentJointElementsPredefinedPropertiesProvider and logs each read of its five
 * properties: the series matching condition signature and the minimum and maximum width and height
 * bounds. Every getter follows the same steps. It writes a Debug entry on entry and times the
 * inner read with a Stopwatch. It then writes a Debug entry with the value and elapsed
 * milliseconds. On an exception it writes a Warning and rethrows. No value is cached, so each read
 * reaches the inner provider again.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.JointElementsSelectionProfile.Data;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.JointElementsSelectionProfile;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJointElementsPredefinedPropertiesProvider : IConcurrentJointElementsPredefinedPropertiesProvider
{
    private readonly IConcurrentJointElementsPredefinedPropertiesProvider __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// The inner provider and the logger are both null-checked through Guard before they are
    /// stored.
    /// </summary>
    internal CallLoggerForConcurrentJointElementsPredefinedPropertiesProvider(IConcurrentJointElementsPredefinedPropertiesProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<IConcurrentJointElementsPredefinedPropertiesProvider>(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));

        this._logger = logger;
        this.__item0 = __value;
    }

    public JointElementMasterProductMatchingConditionSignature SeriesMatchingConditionSignature
    {
        get
        {
            // The getter is named by its accessor form, get_ plus the property name, so property
            // reads appear in the log in the same shape as method calls.
            const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementsPredefinedPropertiesProvider.get_SeriesMatchingConditionSignature";

            // Properties take no arguments, so this builder stays empty and the Arguments slot of
            // the entry is an empty string.
            var arguments = new StringBuilder();

            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            // The Stopwatch starts after the entry log is written, so the measured time covers
            // only the inner property read.
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                JointElementMasterProductMatchingConditionSignature returnValue = this.__item0.SeriesMatchingConditionSignature;
                stopwatch.Stop();

                // ReturnValue is passed as a plain structured value, while the exception below
                // uses the @ prefix, which in message-template syntax marks it for destructuring
                // into its properties.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                                   methodName,
                                   returnValue,
                                   stopwatch.ElapsedMilliseconds);


                return returnValue;
            } catch (Exception exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // Rethrows the original exception object with its stack trace, so the wrapper does
                // not change what callers catch.
                throw;
            }
        }
    }

    public JointElementConnectionSizeBound MinWidth
    {
        get
        {
            // Follows the same pattern as SeriesMatchingConditionSignature; only the name in
            // methodName and the forwarded property differ.
            const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementsPredefinedPropertiesProvider.get_MinWidth";

            var arguments = new StringBuilder();

            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                JointElementConnectionSizeBound returnValue = this.__item0.MinWidth;
                stopwatch.Stop();

                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);


                return returnValue;
            } catch (Exception exception)
            {
                // The Warning carries no elapsed time, because the Stopwatch is read only on the
                // success path.
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    public JointElementConnectionSizeBound MaxWidth
    {
        get
        {
            // MaxWidth is read independently of MinWidth, and this wrapper does not check that the
            // minimum is below the maximum.
            const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementsPredefinedPropertiesProvider.get_MaxWidth";

            var arguments = new StringBuilder();

            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                JointElementConnectionSizeBound returnValue = this.__item0.MaxWidth;
                stopwatch.Stop();

                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);


                return returnValue;
            } catch (Exception exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    public JointElementConnectionSizeBound MinHeight
    {
        get
        {
            // MinHeight and MaxHeight log under separate method names, so calls for each bound can
            // be filtered apart in the log.
            const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementsPredefinedPropertiesProvider.get_MinHeight";

            var arguments = new StringBuilder();

            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                JointElementConnectionSizeBound returnValue = this.__item0.MinHeight;
                stopwatch.Stop();

                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);


                return returnValue;
            } catch (Exception exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    public JointElementConnectionSizeBound MaxHeight
    {
        get
        {
            const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementsPredefinedPropertiesProvider.get_MaxHeight";

            var arguments = new StringBuilder();

            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // Each bound read goes straight to the inner provider, so two reads of MaxHeight
                // are two separate calls, and each is logged on its own.
                JointElementConnectionSizeBound returnValue = this.__item0.MaxHeight;
                stopwatch.Stop();

                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);


                return returnValue;
            } catch (Exception exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
