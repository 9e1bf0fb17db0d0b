using System;
using System.Diagnostics;
using System.Text;
using Eldeza.FamiliesExplorer.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
#nullable enable

namespace Eldeza.FamiliesExplorer
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    sealed class CallLoggerForConcurrentActualFamilyFacadesDataHolder : global::Eldeza.FamiliesExplorer.Interfaces.IConcurrentActualFamilyFacadesDataProvider, global::Eldeza.FamiliesExplorer.IConcurrentActualFamilyFacadesDataHolder
    {
        private readonly global::Eldeza.FamiliesExplorer.IConcurrentActualFamilyFacadesDataHolder __item0;
        private readonly global::Eldeza.FamiliesExplorer.Interfaces.IConcurrentActualFamilyFacadesDataProvider __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentActualFamilyFacadesDataHolder(object __value, global::Prisarix.Common.Logging.ILogger logger) 
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.FamiliesExplorer.IConcurrentActualFamilyFacadesDataHolder)__value;
            __item1 = (global::Eldeza.FamiliesExplorer.Interfaces.IConcurrentActualFamilyFacadesDataProvider)__value;
        }

        public void SetData(global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData facadesData)
        {
            const string __methodName = "Eldeza.FamiliesExplorer.ConcurrentActualFamilyFacadesDataHolder.SetData";
            var __argumentBuilder = new StringBuilder();
            __argumentBuilder.Append($"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData facadesData = {facadesData} ");
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                __methodName,
                __argumentBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.SetData(facadesData);
                __stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns for {ElapsedTime} ms",
                    __methodName,
                    __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __exception);
                throw;
            }
        }

        public void ResetData()
        {
            const string __methodName = "Eldeza.FamiliesExplorer.ConcurrentActualFamilyFacadesDataHolder.ResetData";
            var __argumentBuilder = new StringBuilder();
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                __methodName,
                __argumentBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.ResetData();
                __stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns for {ElapsedTime} ms",
                    __methodName,
                    __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __exception);
                throw;
            }
        }

        public global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData GetActualFamilyFacadesData()
        {
            const string __methodName = "Eldeza.FamiliesExplorer.ConcurrentActualFamilyFacadesDataHolder.GetActualFamilyFacadesData";
            var __argumentBuilder = new StringBuilder();
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                __methodName,
                __argumentBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData __result = __item1.GetActualFamilyFacadesData();
                __stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName,
                    __result,
                    __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __exception);
                throw;
            }
        }
    }
}
