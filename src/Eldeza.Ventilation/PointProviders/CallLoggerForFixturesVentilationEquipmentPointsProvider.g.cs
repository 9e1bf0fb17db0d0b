using System.Diagnostics;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Text;
namespace Eldeza.Ventilation.PointProviders
{
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    sealed class CallLoggerForFixturesVentilationEquipmentPointsProvider : global::Eldeza.EquipmentConnectionPoints.IEquipmentConnectionPointsCalculator, global::Eldeza.EquipmentConnectionPoints.IEquipmentLengthCalculator
    {
        private readonly global::Eldeza.EquipmentConnectionPoints.IEquipmentConnectionPointsCalculator __item0;
        private readonly global::Eldeza.EquipmentConnectionPoints.IEquipmentLengthCalculator __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForFixturesVentilationEquipmentPointsProvider(global::System.Object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            this.__item0 = (global::Eldeza.EquipmentConnectionPoints.IEquipmentConnectionPointsCalculator)__value;
            this.__item1 = (global::Eldeza.EquipmentConnectionPoints.IEquipmentLengthCalculator)__value;
        }
        global::System.Collections.Generic.List<global::Eldeza.EquipmentConnectionPoints.EquipmentConnectionPoint> global::Eldeza.EquipmentConnectionPoints.IEquipmentConnectionPointsCalculator.GetPoints(global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade facade, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct collectedTransformation)
        {
            const global::System.String interceptableMethodName = "Eldeza.Ventilation.PointProviders.FixturesVentilationEquipmentPointsProvider.GetPoints";
            var interceptableMethodArguments = new System.Text.StringBuilder();
            interceptableMethodArguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade facade = {facade} ");
            interceptableMethodArguments.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct collectedTransformation = {collectedTransformation} ");
            this._logger.Debug("{MethodName} is called {Arguments}", interceptableMethodName, interceptableMethodArguments.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item0.GetPoints(facade, in collectedTransformation);
                stopWatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", interceptableMethodName, __result, stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", interceptableMethodName, __exception); ;
                throw;
            }
        }
        public global::Prisarix.Common.ValueObjects.Common.Distance GetLength(global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade familyFacade, global::Eldeza.HVAC.ValueObjects.ConnectionPointTag startTag, global::Eldeza.HVAC.ValueObjects.ConnectionPointTag endTag)
        {
            const global::System.String interceptableMethodName = "Eldeza.Ventilation.PointProviders.FixturesVentilationEquipmentPointsProvider.GetLength";
            var interceptableMethodArguments = new System.Text.StringBuilder();
            interceptableMethodArguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade familyFacade = {familyFacade} ");
            interceptableMethodArguments.Append($"Eldeza.HVAC.ValueObjects.ConnectionPointTag startTag = {startTag} ");
            interceptableMethodArguments.Append($"Eldeza.HVAC.ValueObjects.ConnectionPointTag endTag = {endTag} ");
            this._logger.Debug("{MethodName} is called {Arguments}", interceptableMethodName, interceptableMethodArguments.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item1.GetLength(familyFacade, startTag, endTag);
                stopWatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", interceptableMethodName, __result, stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", interceptableMethodName, __exception); ;
                throw;
            }
        }
        public global::System.Type FamilyFacadeType
        {
            get
            {
                const global::System.String interceptableMethodName = "Eldeza.Ventilation.PointProviders.FixturesVentilationEquipmentPointsProvider.get_FamilyFacadeType";
                var interceptableMethodArguments = new System.Text.StringBuilder();
                this._logger.Debug("{MethodName} is called {Arguments}", interceptableMethodName, interceptableMethodArguments.ToString());
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = this.__item0.FamilyFacadeType;
                    stopWatch.Stop();
                    this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", interceptableMethodName, __result, stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    this._logger.Warning("{MethodName} throws {@Exception}", interceptableMethodName, __exception); ;
                    throw;
                }
            }
        }
        public global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<global::Eldeza.HVAC.ValueObjects.ConnectionPointTag> ConnectionPointTags
        {
            get
            {
                const global::System.String interceptableMethodName = "Eldeza.Ventilation.PointProviders.FixturesVentilationEquipmentPointsProvider.get_ConnectionPointTags";
                var interceptableMethodArguments = new System.Text.StringBuilder();
                this._logger.Debug("{MethodName} is called {Arguments}", interceptableMethodName, interceptableMethodArguments.ToString());
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = this.__item0.ConnectionPointTags;
                    stopWatch.Stop();
                    this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", interceptableMethodName, __result, stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    this._logger.Warning("{MethodName} throws {@Exception}", interceptableMethodName, __exception); ;
                    throw;
                }
            }
        }
    }
}
