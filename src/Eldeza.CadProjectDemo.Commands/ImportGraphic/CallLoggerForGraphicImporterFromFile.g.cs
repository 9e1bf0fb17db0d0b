using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.CodeDom.Compiler;
using JetBrains.Annotations;
using Prisarix.Common;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;
using Eldeza.CadCommands;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Interceptors;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    [PublicAPI]
    public sealed class CallLoggerForGraphicImporterFromFile : IGraphicImporterFromFile
    {
        #region ctor

        internal CallLoggerForGraphicImporterFromFile(IGraphicImporterFromFile __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value);
            ThrowIf.Argument.IsNull(logger);

            _logger = logger;

            __item0 = __value;
        }

        #endregion

        #region IGraphicImporterFromFile

        public CadTask<IReadOnlyDictionary<string, GraphicImportResult>> Import(CadCommandEnvironmentProvider provider, bool isMultipleImport)
        {
            const string methodName = "Eldeza.CadProjectDemo.Commands.ImportGraphic.GraphicImporterFromFile.Import";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.CadCommands.CadCommandEnvironmentProvider provider = {provider} ");
            arguments.Append($"bool isMultipleImport = {isMultipleImport} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();

            try
            {
                var task = __item0.Import(provider, isMultipleImport);

                return task;
            }
            catch (Exception exception)
            {
                _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        #endregion

        #region fields

        private readonly IGraphicImporterFromFile __item0;
        private readonly ILogger _logger;

        #endregion
    }
}
