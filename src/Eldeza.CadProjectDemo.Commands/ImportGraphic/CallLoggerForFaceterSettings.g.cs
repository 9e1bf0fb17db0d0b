using System;
using System.Text;
using System.Diagnostics;
using System.CodeDom.Compiler;
using JetBrains.Annotations;
using Prisarix.Common.Logging;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;
using Eldeza.Interceptors;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForFaceterSettings : IFaceterSettings
    {
        #region ctor

        internal CallLoggerForFaceterSettings(IFaceterSettings __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value);
            ThrowIf.Argument.IsNull(logger);

            _logger = logger;

            __item0 = __value;
        }

        #endregion

        #region IFaceterSettings

        public double GetFaceterDevSurface(CadEnvironment environment)
        {
            const string methodName = "Eldeza.CadProjectDemo.Commands.ImportGraphic.FaceterSettings.GetFaceterDevSurface";
            StringBuilder arguments = new StringBuilder();
            arguments.Append("Prisarix.CadInterop.CadEnvironment environment = RefLike type without ToString() method ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();

            try
            {
                var result = __item0.GetFaceterDevSurface(environment);

                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public double GetFaceterDevNormal(CadEnvironment environment)
        {
            const string methodName = "Eldeza.CadProjectDemo.Commands.ImportGraphic.FaceterSettings.GetFaceterDevNormal";
            StringBuilder arguments = new StringBuilder();
            arguments.Append("Prisarix.CadInterop.CadEnvironment environment = RefLike type without ToString() method ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();

            try
            {
                var result = __item0.GetFaceterDevNormal(environment);

                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        #endregion

        #region fields

        private readonly IFaceterSettings __item0;
        private readonly ILogger _logger;

        #endregion
    }
}
