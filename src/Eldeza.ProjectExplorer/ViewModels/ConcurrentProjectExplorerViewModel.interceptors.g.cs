using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Eldeza.Windows.Input.TreeViewItem;
using System;


namespace Eldeza.ProjectExplorer.ViewModels
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentProjectExplorerViewModel
       : global::System.ComponentModel.INotifyPropertyChanged, IConcurrentProjectExplorerViewModel
    {
        private readonly global::Eldeza.ProjectExplorer.ViewModels.IConcurrentProjectExplorerViewModel __item0;
        private readonly global::System.ComponentModel.INotifyPropertyChanged __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        private event global::System.EventHandler<global::Eldeza.ProjectExplorer.ViewModels.SelectedItemInProjectTreeChangedEventArgs> Eldeza_ProjectExplorer_ViewModels_IConcurrentProjectExplorerViewModel_OnItemSelected;

        event global::System.EventHandler<global::Eldeza.ProjectExplorer.ViewModels.SelectedItemInProjectTreeChangedEventArgs> global::Eldeza.ProjectExplorer.ViewModels.IConcurrentProjectExplorerViewModel.OnItemSelected
        {
            add
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.add_OnItemSelected";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                __argumentsBuilder.Append($"System.EventHandler<Eldeza.ProjectExplorer.ViewModels.SelectedItemInProjectTreeChangedEventArgs> value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    Eldeza_ProjectExplorer_ViewModels_IConcurrentProjectExplorerViewModel_OnItemSelected += value;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
            remove
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.remove_OnItemSelected";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                __argumentsBuilder.Append($"System.EventHandler<Eldeza.ProjectExplorer.ViewModels.SelectedItemInProjectTreeChangedEventArgs> value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    Eldeza_ProjectExplorer_ViewModels_IConcurrentProjectExplorerViewModel_OnItemSelected -= value;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        private void Eldeza_ProjectExplorer_ViewModels_IConcurrentProjectExplorerViewModel_EventHandler_OnItemSelected(
            object sender,
            global::Eldeza.ProjectExplorer.ViewModels.SelectedItemInProjectTreeChangedEventArgs e
        )
        {
            Eldeza_ProjectExplorer_ViewModels_IConcurrentProjectExplorerViewModel_OnItemSelected?.Invoke(this, e);
        }

        private event global::System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.add_PropertyChanged";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                __argumentsBuilder.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
            remove
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.remove_PropertyChanged";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                __argumentsBuilder.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(
            object sender,
            global::System.ComponentModel.PropertyChangedEventArgs e
        )
        {
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        internal CallLoggerForConcurrentProjectExplorerViewModel(
            global::System.Object __value,
            global::Prisarix.Common.Logging.ILogger logger
        )
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.ProjectExplorer.ViewModels.IConcurrentProjectExplorerViewModel)__value;
            __item1 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
            __item0.OnItemSelected += Eldeza_ProjectExplorer_ViewModels_IConcurrentProjectExplorerViewModel_EventHandler_OnItemSelected;
            __item1.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
        }

        public void SetSelectedProduct(global::Eldeza.ModelsRepository.DataProvider.ProductId productId)
        {
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.SetSelectedProduct";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productId = {productId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.SetSelectedProduct(productId);
                __stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                "{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        public void SetSelectedView(global::Eldeza.ModelsRepository.DataProvider.ViewId viewId)
        {
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.SetSelectedView";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.SetSelectedView(viewId);
                __stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                "{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        public void SetProjectTreeChangeSessionNotifier(IConcurrentProjectTreeChangeSessionNotifier changeSessionNotifier)
        {
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.SetProjectTreeChangeSessionNotifier";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.ProjectExplorer.ViewModels.IConcurrentProjectTreeChangeSessionNotifier? changeSessionNotifier = {changeSessionNotifier} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.SetProjectTreeChangeSessionNotifier(changeSessionNotifier);
                __stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                "{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        public void ResetSelectedItem()
        {
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.ResetSelectedItem";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.ResetSelectedItem();
                __stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                "{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        public void ResetSearchFilters()
        {
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.ResetSearchFilters";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.ResetSearchFilters();
                __stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                "{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        public global::Eldeza.ProjectExplorer.ViewModels.TreeItems.RepositoryItem RepositoryItem
        {
            get
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.get_RepositoryItem";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    global::Eldeza.ProjectExplorer.ViewModels.TreeItems.RepositoryItem __returnValue = __item0.RepositoryItem;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }

            set
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.set_RepositoryItem";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                __argumentsBuilder.Append($"Eldeza.ProjectExplorer.ViewModels.TreeItems.RepositoryItem? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item0.RepositoryItem = value;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        public global::Eldeza.WPF.Controls.MultiSelectTreeView.IContextMenuProvider ContextMenuProvider
        {
            get
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.get_ContextMenuProvider";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    global::Eldeza.WPF.Controls.MultiSelectTreeView.IContextMenuProvider __returnValue = __item0.ContextMenuProvider;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }

            set
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.set_ContextMenuProvider";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                __argumentsBuilder.Append($"Eldeza.WPF.Controls.MultiSelectTreeView.IContextMenuProvider? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item0.ContextMenuProvider = value;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        public global::System.Windows.Input.ICommand NewProjectCommand
        {
            get
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.get_NewProjectCommand";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    global::System.Windows.Input.ICommand __returnValue = __item0.NewProjectCommand;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        public global::System.Windows.Input.ICommand OpenProjectCommand
        {
            get
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.get_OpenProjectCommand";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    global::System.Windows.Input.ICommand __returnValue = __item0.OpenProjectCommand;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        public global::System.Windows.Input.ICommand CloseProjectCommand
        {
            get
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.get_CloseProjectCommand";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    global::System.Windows.Input.ICommand __returnValue = __item0.CloseProjectCommand;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        public IConcurrentLastUsedProjectsViewModel LastUsedProjectViewModel
        {
            get
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.get_LastUsedProjectViewModel";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    IConcurrentLastUsedProjectsViewModel __returnValue = __item0.LastUsedProjectViewModel;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        public IConcurrentTemplateProjectListViewModel TemplateProjectListViewModel
        {
            get
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.get_TemplateProjectListViewModel";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    IConcurrentTemplateProjectListViewModel __returnValue = __item0.TemplateProjectListViewModel;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        public global::Eldeza.Windows.Input.TreeViewItem.IFilterProvider FilterProvider
        {
            get
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.get_FilterProvider";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    global::Eldeza.Windows.Input.TreeViewItem.IFilterProvider __returnValue = __item0.FilterProvider;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        public IConcurrentProductStructureProjectExplorerViewModel ProductStructureViewModel
        {
            get
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.get_ProductStructureViewModel";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    IConcurrentProductStructureProjectExplorerViewModel __returnValue = __item0.ProductStructureViewModel;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }

            set
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.set_ProductStructureViewModel";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                __argumentsBuilder.Append($"Eldeza.ProjectExplorer.ViewModels.IConcurrentProductStructureProjectExplorerViewModel? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item0.ProductStructureViewModel = value;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        public global::Eldeza.License.IConcurrentLicenseStatusProvider LicenseStatusProvider
        {
            get
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModel.get_LicenseStatusProvider";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    global::Eldeza.License.IConcurrentLicenseStatusProvider __returnValue = __item0.LicenseStatusProvider;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    public sealed class CallLoggerForConcurrentProjectExplorerViewModelProvider
       : global::Eldeza.ProjectExplorer.ViewModels.IConcurrentProjectExplorerViewModelProvider
    {
        private readonly global::Eldeza.ProjectExplorer.ViewModels.IConcurrentProjectExplorerViewModelProvider __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentProjectExplorerViewModelProvider(
            global::Eldeza.ProjectExplorer.ViewModels.IConcurrentProjectExplorerViewModelProvider __value,
            global::Prisarix.Common.Logging.ILogger logger
        )
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public global::Eldeza.ProjectExplorer.ViewModels.IConcurrentProjectExplorerViewModel ProjectExplorerViewModel
        {
            get
            {
                const string __methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectExplorerViewModelProvider.get_ProjectExplorerViewModel";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    global::Eldeza.ProjectExplorer.ViewModels.IConcurrentProjectExplorerViewModel __returnValue = __item0.ProjectExplorerViewModel;
                    __stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger,
                    "{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
#nullable restore
