namespace Eldeza.CadViewDocuments
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentSceneUpdateControllerFactory : global::Eldeza.Container.IFactory<global::Eldeza.ModelsRepository.DataProvider.ViewId, global::Eldeza.CadViewEntities.GraphicDetailLevels.IResettableSceneGraphicsController, global::System.Func<global::System.Collections.Generic.IReadOnlyCollection<global::Eldeza.ModelsRepository.DataProvider.InstanceId>>, global::Eldeza.CadViewEntities.SceneUpdating.EntityUpdateOptions, global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController>
    {
        private readonly global::Eldeza.Container.IFactory<global::Eldeza.ModelsRepository.DataProvider.ViewId, global::Eldeza.CadViewEntities.GraphicDetailLevels.IResettableSceneGraphicsController, global::System.Func<global::System.Collections.Generic.IReadOnlyCollection<global::Eldeza.ModelsRepository.DataProvider.InstanceId>>, global::Eldeza.CadViewEntities.SceneUpdating.EntityUpdateOptions, global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController> __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentSceneUpdateControllerFactory(global::Eldeza.Container.IFactory<global::Eldeza.ModelsRepository.DataProvider.ViewId, global::Eldeza.CadViewEntities.GraphicDetailLevels.IResettableSceneGraphicsController, global::System.Func<global::System.Collections.Generic.IReadOnlyCollection<global::Eldeza.ModelsRepository.DataProvider.InstanceId>>, global::Eldeza.CadViewEntities.SceneUpdating.EntityUpdateOptions, global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController> __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Eldeza.Container.IFactory<global::Eldeza.ModelsRepository.DataProvider.ViewId, global::Eldeza.CadViewEntities.GraphicDetailLevels.IResettableSceneGraphicsController, global::System.Func<global::System.Collections.Generic.IReadOnlyCollection<global::Eldeza.ModelsRepository.DataProvider.InstanceId>>, global::Eldeza.CadViewEntities.SceneUpdating.EntityUpdateOptions, global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController>>(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");

            _logger = logger;
            __item0 = __value;
        }

        public global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController Create(global::Eldeza.Container.ILifetime lifetime, global::Eldeza.ModelsRepository.DataProvider.ViewId argument1, global::Eldeza.CadViewEntities.GraphicDetailLevels.IResettableSceneGraphicsController argument2, global::System.Func<global::System.Collections.Generic.IReadOnlyCollection<global::Eldeza.ModelsRepository.DataProvider.InstanceId>> argument3, global::Eldeza.CadViewEntities.SceneUpdating.EntityUpdateOptions argument4)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentSceneUpdateControllerFactory.Create";

            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.Container.ILifetime lifetime = {lifetime} ");
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId argument1 = {argument1} ");
            arguments.Append($"Eldeza.CadViewEntities.GraphicDetailLevels.IResettableSceneGraphicsController argument2 = {argument2} ");
            arguments.Append($"System.Func<System.Collections.Generic.IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.InstanceId>> argument3 = {argument3} ");
            arguments.Append($"Eldeza.CadViewEntities.SceneUpdating.EntityUpdateOptions argument4 = {argument4} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var returnValue = __item0.Create(lifetime, argument1, argument2, argument3, argument4);

                watch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);

                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

                throw;
            }
        }
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentSceneUpdateController : global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController,
        global::System.IDisposable

    {
        private readonly global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController __item0;
        private readonly global::System.IDisposable __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentSceneUpdateController(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");

            _logger = logger;
            __item0 = (global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController)__value;
            __item1 = (global::System.IDisposable)__value;
        }

        public void ScheduleUpdateDataAndRedrawInstances(global::System.Collections.Generic.IEnumerable<global::Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentSceneUpdateController.ScheduleUpdateDataAndRedrawInstances";

            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds = {instanceIds} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item0.ScheduleUpdateDataAndRedrawInstances(instanceIds);

                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

                throw;
            }
        }

        public void ScheduleUpdateDataAndRedrawInstances(global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<global::Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentSceneUpdateController.ScheduleUpdateDataAndRedrawInstances";

            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds = RefLike type without ToString() method ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item0.ScheduleUpdateDataAndRedrawInstances(instanceIds);

                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

                throw;
            }
        }

        public void ScheduleUpdateDataAndRedrawInstance(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentSceneUpdateController.ScheduleUpdateDataAndRedrawInstance";

            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item0.ScheduleUpdateDataAndRedrawInstance(instanceId);

                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

                throw;
            }
        }

        public void ScheduleRedrawInstances(global::System.Collections.Generic.IEnumerable<global::Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentSceneUpdateController.ScheduleRedrawInstances";

            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds = {instanceIds} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item0.ScheduleRedrawInstances(instanceIds);

                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

                throw;
            }
        }

        public void ScheduleRemoveInstances(global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentSceneUpdateController.ScheduleRemoveInstances";

            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds = {instanceIds} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item0.ScheduleRemoveInstances(instanceIds);

                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

                throw;
            }
        }

        public void Dispose()
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentSceneUpdateController.Dispose";

            var arguments = new global::System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item1.Dispose();

                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

                throw;
            }
        }
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class GuardFromConcurrentDisposeForConcurrentSceneUpdateController : global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController,
        global::System.IDisposable

    {
        private readonly global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController __item0;
        private readonly global::System.IDisposable __item1;
        private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

        internal GuardFromConcurrentDisposeForConcurrentSceneUpdateController(object __value)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");

            _disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();
            __item0 = (global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController)__value;
            __item1 = (global::System.IDisposable)__value;
        }

        public void ScheduleUpdateDataAndRedrawInstances(global::System.Collections.Generic.IEnumerable<global::Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds)
        {
            using (var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                __item0.ScheduleUpdateDataAndRedrawInstances(instanceIds);
            }
        }

        public void ScheduleUpdateDataAndRedrawInstances(global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<global::Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds)
        {
            using (var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                __item0.ScheduleUpdateDataAndRedrawInstances(instanceIds);
            }
        }

        public void ScheduleUpdateDataAndRedrawInstance(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            using (var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                __item0.ScheduleUpdateDataAndRedrawInstance(instanceId);
            }
        }

        public void ScheduleRedrawInstances(global::System.Collections.Generic.IEnumerable<global::Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds)
        {
            using (var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                __item0.ScheduleRedrawInstances(instanceIds);
            }
        }

        public void ScheduleRemoveInstances(global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds)
        {
            using (var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                __item0.ScheduleRemoveInstances(instanceIds);
            }
        }

        public void Dispose()
        {
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
            {
                return;
            }

            _disposeBlockerScopeManager.WaitForAllScopesToComplete();

            __item1.Dispose();
        }
    }
}
