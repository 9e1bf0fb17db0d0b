using Eldeza;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
#pragma warning disable

namespace Eldeza.GraphicSymbol {

    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForGraphicSymbolMetaDataCacheManager : global::Eldeza.GraphicSymbol.IGraphicSymbolMetaDataCacheManager {
        private readonly global::Eldeza.GraphicSymbol.IGraphicSymbolMetaDataCacheManager __item0;
        private readonly ILogger _logger;

        internal CallLoggerForGraphicSymbolMetaDataCacheManager (global::Eldeza.GraphicSymbol.IGraphicSymbolMetaDataCacheManager __value, ILogger logger) {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }



        public void SaveMetaData(global::Eldeza.GraphicSymbol.GraphicSymbolMetaData metaData, string filePath) {

            var methodName = "Eldeza.GraphicSymbol.GraphicSymbolMetaDataCacheManager.SaveMetaData";

            var arguments = new StringBuilder();
            arguments.Append("Eldeza.GraphicSymbol.GraphicSymbolMetaData metaData = " + metaData + " ");
            arguments.Append("string filePath = " + filePath + " ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try {
                
                __item0.SaveMetaData(metaData, filePath);
                

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            } catch (Exception exception) {

                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }

        }

        public global::Eldeza.GraphicSymbol.GraphicSymbolMetaData LoadMetaData(string filePath) {

            var methodName = "Eldeza.GraphicSymbol.GraphicSymbolMetaDataCacheManager.LoadMetaData";

            var arguments = new StringBuilder();
            arguments.Append("string filePath = " + filePath + " ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try {
                
                var result = __item0.LoadMetaData(filePath);
                

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            } catch (Exception exception) {

                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }

        }
    }

    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForModelGraphicSymbolsFoldersProvider : global::Eldeza.GraphicSymbol.IModelGraphicSymbolsFoldersProvider, global::Eldeza.GraphicSymbol.IGraphicSymbolsFoldersProvider {
        private readonly global::Eldeza.GraphicSymbol.IGraphicSymbolsFoldersProvider __item0;
        private readonly global::Eldeza.GraphicSymbol.IModelGraphicSymbolsFoldersProvider __item1;
        private readonly ILogger _logger;

        internal CallLoggerForModelGraphicSymbolsFoldersProvider (object __value, ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = (global::Eldeza.GraphicSymbol.IGraphicSymbolsFoldersProvider)__value;
            __item1 = (global::Eldeza.GraphicSymbol.IModelGraphicSymbolsFoldersProvider)__value;
        }


        public string GetGraphicSymbolsCacheFolder(string originalFileName) {

            var methodName = "Eldeza.GraphicSymbol.ModelGraphicSymbolsFoldersProvider.GetGraphicSymbolsCacheFolder";

            var arguments = new StringBuilder();
            arguments.Append("string originalFileName = " + originalFileName + " ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try {
                
                var result = __item0.GetGraphicSymbolsCacheFolder(originalFileName);
                

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            } catch (Exception exception) {

                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }

        }


        public string GraphicSymbolsFolder {
            get {

                var methodName = "Eldeza.GraphicSymbol.ModelGraphicSymbolsFoldersProvider.get_GraphicSymbolsFolder";

                var arguments = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try {
                    
                    var result = __item0.GraphicSymbolsFolder;
                    

                    stopwatch.Stop();

                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                    return result;
                } catch (Exception exception) {

                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                    throw;
                }
            }


        }
    }

    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForProgramGraphicSymbolsFolderProvider : global::Eldeza.GraphicSymbol.IProgramGraphicSymbolsFolderProvider, global::Eldeza.GraphicSymbol.IGraphicSymbolsFoldersProvider {
        private readonly global::Eldeza.GraphicSymbol.IGraphicSymbolsFoldersProvider __item0;
        private readonly global::Eldeza.GraphicSymbol.IProgramGraphicSymbolsFolderProvider __item1;
        private readonly ILogger _logger;

        internal CallLoggerForProgramGraphicSymbolsFolderProvider (object __value, ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = (global::Eldeza.GraphicSymbol.IGraphicSymbolsFoldersProvider)__value;
            __item1 = (global::Eldeza.GraphicSymbol.IProgramGraphicSymbolsFolderProvider)__value;
        }


        public string GetGraphicSymbolsCacheFolder(string originalFileName) {

            var methodName = "Eldeza.GraphicSymbol.ProgramGraphicSymbolsFolderProvider.GetGraphicSymbolsCacheFolder";

            var arguments = new StringBuilder();
            arguments.Append("string originalFileName = " + originalFileName + " ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try {
                
                var result = __item0.GetGraphicSymbolsCacheFolder(originalFileName);
                

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            } catch (Exception exception) {

                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }

        }


        public string GraphicSymbolsFolder {
            get {

                var methodName = "Eldeza.GraphicSymbol.ProgramGraphicSymbolsFolderProvider.get_GraphicSymbolsFolder";

                var arguments = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();

                try {
                    
                    var result = __item0.GraphicSymbolsFolder;
                    

                    stopwatch.Stop();

                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                    return result;
                } catch (Exception exception) {

                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                    throw;
                }
            }


        }
    }

    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForProjectGraphicSymbolsFoldersProvider : global::Eldeza.GraphicSymbol.IProjectGraphicSymbolsFoldersProvider {
        private readonly global::Eldeza.GraphicSymbol.IProjectGraphicSymbolsFoldersProvider __item0;
        private readonly ILogger _logger;

        internal CallLoggerForProjectGraphicSymbolsFoldersProvider (global::Eldeza.GraphicSymbol.IProjectGraphicSymbolsFoldersProvider __value, ILogger logger) {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }



        public string Provide(global::Eldeza.Core.Container.ProjectScope.IProjectLocation projectLocation) {

            var methodName = "Eldeza.GraphicSymbol.ProjectGraphicSymbolsFoldersProvider.Provide";

            var arguments = new StringBuilder();
            arguments.Append("Eldeza.Core.Container.ProjectScope.IProjectLocation projectLocation = " + projectLocation + " ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try {
                
                var result = __item0.Provide(projectLocation);
                

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            } catch (Exception exception) {

                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }

        }
    }
}
