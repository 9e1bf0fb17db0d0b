using Eldeza.CustomOption.Editor.UserData;
using Eldeza.Infrastructure.Model.Automation;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.ProjectExplorer.UserData;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewsSettings;
using Eldeza.WPF.Controls.Automation;
using Guard;
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Eldeza.CustomOption.Editor.ViewsSettings;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Окно настройки параметров элемента.
    /// </summary>
    internal sealed partial class ProductSettingsWindow
    {
        private readonly IConcurrentProductSettingsViewModel _viewModel;
        private readonly IConcurrentUserDataManager _userDataManager;
        private readonly IConcurrentUIAutomationSettingsProvider _uiAutomationSettingsProvider;

        /// <summary>
        ///     Создает окно ProductSettingsWindow.
        /// </summary>
        /// <param name="viewModel">
        ///     Не <c>null</c> ViewModel для текущего окна.
        /// </param>
        /// <param name="userDataManager">
        ///     Не <c>null</c> менеджер пользовательских данных.
        /// </param>
        /// <param name="uiAutomationSettingsProvider">
        ///     Не <c>null</c> поставщик настроек автоматизации пользовательского интерфейса.
        /// </param>
        /// <param name="title">
        ///     Не <c>null</c> заголовок окна.
        /// </param>
        /// <param name="configurationHeader">
        ///     Не <c>null</c> заголовок окна параметров изделия в таблице конфигурации элемента.
        /// </param>
        public ProductSettingsWindow(
            IConcurrentProductSettingsViewModel viewModel,
            IConcurrentUserDataManager userDataManager,
            IConcurrentUIAutomationSettingsProvider uiAutomationSettingsProvider,
            string title,
            string configurationHeader)
        {
            ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
            ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
            ThrowIf.Argument.IsNull(uiAutomationSettingsProvider, nameof(uiAutomationSettingsProvider));
            ThrowIf.Argument.IsNull(title, nameof(title));
            ThrowIf.Argument.IsNull(configurationHeader, nameof(configurationHeader));

            _viewModel = viewModel;
            _userDataManager = userDataManager;
            _uiAutomationSettingsProvider = uiAutomationSettingsProvider;

            var settings = _userDataManager.GetProductSettingsWindowSettings() ?? new ProductSettingsWindowSettings() { OptionListHeight = 376.5d };
            Settings = settings;

            var propertyListEditorControlSettings = _userDataManager.GetPropertyListEditorControlSettings() ?? 
                                                    new PropertyListEditorControlSettings();
            viewModel.FamilyViewModel.Settings = propertyListEditorControlSettings;

            InitializeComponent();

            Title = title;
            ConfigurationGroupBox.Header = configurationHeader;
            DataContext = viewModel;
            Closed += OnClosed;
        }

        /// <summary>
        ///     Получает настройки окна параметров изделия.
        /// </summary>
        public ProductSettingsWindowSettings Settings { get; }

        /// <inheritdoc />
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (_uiAutomationSettingsProvider.Provide().IsAutomationDisabled)
            {
                return new CustomWindowAutomationPeer(this, "ProductSettingsWindow", AutomationControlType.Window);
            }

            return base.OnCreateAutomationPeer();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            _userDataManager.SetProductSettingsWindowSettings(Settings);

            var propertyListEditorControlSettings = _viewModel.FamilyViewModel.Settings;
            Guard.ThrowIf.Variable.IsNull(propertyListEditorControlSettings, nameof(propertyListEditorControlSettings));
            _userDataManager.SetPropertyListEditorControlSettings(propertyListEditorControlSettings);
        }

        private void OnRepositoryFilterChanged(object sender, TextChangedEventArgs e)
        {
            RefocusSelection(RepositoryOptionsTree);
        }

        private void OnComponentFilterChanged(object sender, TextChangedEventArgs e)
        {
            RefocusSelection(ComponentOptionsTree);
        }

        private void OnRepositoryOptionsTreeSelectionChanged(object sender,
            RoutedPropertyChangedEventArgs<object> e)
        {
            RefocusSelection(RepositoryOptionsTree);
        }

        private static void RefocusSelection(MultiSelectTreeView tree)
        {
            if (tree.SelectedItemEx is not ITreeListBoxItem selectedItem)
            {
                return;
            }

            //При нажатии на кнопку AddFamilyButton или RemoveFamilyButton фокус переходит на первый в списке элемент
            //Из-за этого возникают трудности с автоматизацией добавления и удаления семейства - даже если элементы уже существуют,
            //событие Expanded не возникает и изменение IsExpanded не возможно.
            //Для остальных случаев (выбор элемента с которого возможно снять фокус), например при авто-выборе элемента,
            //это не является критичным, поэтому восстановим его, в противном случае, не пройдут тесты при автоматическом запуске.
            tree.BringIntoView(selectedItem);
        }
    }
}
