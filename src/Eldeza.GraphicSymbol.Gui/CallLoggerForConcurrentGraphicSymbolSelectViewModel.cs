#if (TRACE_ENABLED || DEBUG_ENABLED || IL_RELEASE_ENABLED)
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Text;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.EventBroker.CadStrategies;
using Eldeza.Interceptors;
using Eldeza.GraphicSymbol.EventArgs;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.GraphicSymbol.Gui
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
#if RELEASE_ENABLED
    [ExcludeFromCodeCoverage]
#endif
    internal sealed class CallLoggerForConcurrentGraphicSymbolSelectViewModel: IConcurrentEventSubscriber, IConcurrentEventSubscriber<ConcurrentGraphicSymbolViewModel, GraphicSymbolHierarchyChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>, IConcurrentEventSubscriber<object, GraphicSymbolDataInMemoryCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>, IConcurrentGraphicSymbolSelectViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        internal CallLoggerForConcurrentGraphicSymbolSelectViewModel(Object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<ConcurrentGraphicSymbolViewModel, GraphicSymbolHierarchyChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
            __item2 = (IConcurrentEventSubscriber<object, GraphicSymbolDataInMemoryCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>)__value;
            __item3 = (IConcurrentGraphicSymbolSelectViewModel)__value;
            __item4 = (System.ComponentModel.INotifyPropertyChanged)__value;
            __item4.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
        }


        public System.Threading.Tasks.Task OnRaise(EventPack<GraphicSymbolHierarchyChangedEventArgs> pack)
        {
            const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.OnRaise";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.GraphicSymbol.Gui.GraphicSymbolHierarchyChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item1.OnRaise(pack);

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);

                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        public System.Threading.Tasks.Task OnRaise(EventPack<GraphicSymbolDataInMemoryCacheChangedEventArgs> pack)
        {
            const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.OnRaise";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.GraphicSymbol.EventArgs.GraphicSymbolDataInMemoryCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item2.OnRaise(pack);

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);

                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        public void Save()
        {
            const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.Save";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.Save();

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        public global::Eldeza.GraphicSymbol.Gui.IConcurrentGraphicSymbolViewModel? SelectedGraphicSymbolData
        {
            get
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.get_SelectedGraphicSymbolData";
                var __arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item3.SelectedGraphicSymbolData;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);

                    return __result;
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
            set
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.set_SelectedGraphicSymbolData";
                var __arguments = new StringBuilder();
                __arguments.Append($"Eldeza.GraphicSymbol.Gui.IConcurrentGraphicSymbolViewModel? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    __item3.SelectedGraphicSymbolData = value;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }

        public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.GraphicSymbol.Gui.GraphicSymbolTreeListBoxItem> GraphicSymbolsHierarchy
        {
            get
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.get_GraphicSymbolsHierarchy";
                var __arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item3.GraphicSymbolsHierarchy;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);

                    return __result;
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }

        public global::Eldeza.GraphicSymbol.Gui.GraphicSymbolTreeListBoxItem? SelectedGraphicSymbolTreeListBoxItem
        {
            get
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.get_SelectedGraphicSymbolTreeListBoxItem";
                var __arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item3.SelectedGraphicSymbolTreeListBoxItem;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);

                    return __result;
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
            set
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.set_SelectedGraphicSymbolTreeListBoxItem";
                var __arguments = new StringBuilder();
                __arguments.Append($"Eldeza.GraphicSymbol.Gui.GraphicSymbolTreeListBoxItem? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    __item3.SelectedGraphicSymbolTreeListBoxItem = value;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }

        public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.GraphicSymbol.Gui.IConcurrentGraphicSymbolViewModel> FilteredGraphicSymbolDatas
        {
            get
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.get_FilteredGraphicSymbolDatas";
                var __arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item3.FilteredGraphicSymbolDatas;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);

                    return __result;
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }

        public string CategoryFilter
        {
            get
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.get_CategoryFilter";
                var __arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item3.CategoryFilter;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);

                    return __result;
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
            set
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.set_CategoryFilter";
                var __arguments = new StringBuilder();
                __arguments.Append($"string value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    __item3.CategoryFilter = value;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }

        public string GraphicSymbolFilter
        {
            get
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.get_GraphicSymbolFilter";
                var __arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item3.GraphicSymbolFilter;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);

                    return __result;
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
            set
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.set_GraphicSymbolFilter";
                var __arguments = new StringBuilder();
                __arguments.Append($"string value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    __item3.GraphicSymbolFilter = value;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }

        #region INotifyPropertyChanged
        private event System.ComponentModel.PropertyChangedEventHandler ? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

        event System.ComponentModel.PropertyChangedEventHandler ? System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.add_PropertyChanged";
                var __arguments = new StringBuilder();
                __arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }

            remove
            {
                const string __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolSelectViewModel.remove_PropertyChanged";
                var __arguments = new StringBuilder();
                __arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }

        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }
        #endregion

        private readonly IConcurrentEventSubscriber __item0;
        private readonly IConcurrentEventSubscriber<ConcurrentGraphicSymbolViewModel, GraphicSymbolHierarchyChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> __item1;
        private readonly IConcurrentEventSubscriber<object, GraphicSymbolDataInMemoryCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy> __item2;
        private readonly IConcurrentGraphicSymbolSelectViewModel __item3;
        private readonly global::System.ComponentModel.INotifyPropertyChanged __item4;
        private readonly ILogger _logger;
    }
}
#endif
