/*
 * Presents one view model surface by forwarding members to two inner models. The property list,
 * selected property, expression type and dependency command come from the dependency setting
 * model. The product tree item, selection mode, filter and context menu providers and selection
 * handling come from the product structure model. Nothing is cached, so each getter reads the
 * inner model at the moment of the call, and the setter writes straight through. Change
 * notifications are not produced here: they are relayed from a separately injected notifier and
 * re-raised with this wrapper as the sender.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Eldeza.Functional;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.PropertyPage.FormulaEditing.ViewModels
{
    /// <summary>
    /// Модель представления настроек зависимого выражения, где зависимость определяется в параллельном окружении для значений поля экземпляра фамилии 
    /// </summary>
    [InterceptorProxyClass(Logger = ProxyLogger.TypeParameters | ProxyLogger.Constructors | ProxyLogger.PropertyGetter | ProxyLogger.PropertySetter | ProxyLogger.MethodInvocation )]
    internal sealed class ConcurrentDependentFieldSettingViewModel : IConcurrentDependentFieldSettingViewModel
    {
        /// <summary>
        /// Source of the property list, the selection, the expression type and the dependency
        /// command.
        /// </summary>
        private readonly IConcurrentDependencySettingViewModel _concurrentDependencySettingViewModel;
        private readonly IConcurrentDependentFieldSettingViewModel _concurrentDependentFieldSettingViewModel;
        /// <summary>
        /// Source of the product tree item, its selection mode, filter and context menu providers,
        /// and the target of selection changes.
        /// </summary>
        private readonly IConcurrentProductStructureViewModel _concurrentProductStructureViewModel;
        /// <summary>
        /// Used only as an event source; its PropertyChanged is re-raised as this object's own
        /// event.
        /// </summary>
        private readonly INotifyPropertyChanged _notifyPropertyChanged;
        /// <summary>
        /// Конструктор модели представления настроек зависимого выражения, где зависимость определяется в параллельном окружении для значений поля экземпляра фамилии 
        /// </summary>
        /// <param name="concurrentDependentFieldSettingViewModel">Модель представления настроек зависимого выражения, где зависимость определяется в параллельном окружении для значений поля экземпляра фамилии</param>
        /// <param name="concurrentDependencySettingViewModel">Модель представления настроек зависимого выражения, где зависимость определяется в параллельном окружении</param>
        /// <param name="concurrentProductStructureViewModel">Модель зависимости определяется в параллельном окружении, в контексте изделия</param>
        /// <param name="notifyPropertyChanged">Инициатор уведомления об изменении свойства</param>
        internal ConcurrentDependentFieldSettingViewModel(
            IConcurrentDependentFieldSettingViewModel concurrentDependentFieldSettingViewModel, 
            IConcurrentDependencySettingViewModel concurrentDependencySettingViewModel, 
            IConcurrentProductStructureViewModel concurrentProductStructureViewModel,
            INotifyPropertyChanged notifyPropertyChanged)
        {

            // All four arguments are checked before any field is set or the handler is attached,
            // so a null argument throws before the notifier holds a reference to this instance.
            Guard.ThrowIf.Argument.IsNull(concurrentDependentFieldSettingViewModel, nameof(concurrentDependentFieldSettingViewModel));
            Guard.ThrowIf.Argument.IsNull(concurrentDependencySettingViewModel, nameof(concurrentDependencySettingViewModel));
            Guard.ThrowIf.Argument.IsNull(concurrentProductStructureViewModel, nameof(concurrentProductStructureViewModel));
            Guard.ThrowIf.Argument.IsNull(notifyPropertyChanged, nameof(notifyPropertyChanged));

            _concurrentDependentFieldSettingViewModel= concurrentDependentFieldSettingViewModel;
            _concurrentDependencySettingViewModel= concurrentDependencySettingViewModel;
            _concurrentProductStructureViewModel= concurrentProductStructureViewModel;
            _notifyPropertyChanged= notifyPropertyChanged;
            // From here on, the notifier keeps a reference to this wrapper through the handler,
            // and nothing in this class removes it.
            _notifyPropertyChanged.PropertyChanged += OnPropertyChanged;
        }
        /// <summary>
        /// Событие, возникающее при изменении свойств
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The event arguments are passed unchanged, but the sender becomes this wrapper, so
            // listeners subscribed to the wrapper see the change; with no subscribers, the
            // null-conditional call does nothing.
            PropertyChanged?.Invoke(this, e);
        }
        /// <summary>
        /// Implemented explicitly, so callers reach it only through the interface type. The
        /// returned task is the inner model's own task, so its completion and exceptions come from
        /// there.
        /// </summary>
        Task IConcurrentProductStructureViewModel.SelectionChangedAsync(ConstantSet<InstanceId> selectionsSet)
        {
            return _concurrentProductStructureViewModel.SelectionChangedAsync(selectionsSet);
        }
        public ObservableCollection<PropertyDescriptionDataViewModel> Properties
        {
            get { return _concurrentDependencySettingViewModel.Properties; }
        }
        public PropertyDescriptionDataViewModel SelectedProperty
        {
            get { return _concurrentDependencySettingViewModel.SelectedProperty; }
            // Assignment goes straight to the dependency setting model; any resulting notification
            // reaches this wrapper's listeners only if the injected notifier raises it.
            set { _concurrentDependencySettingViewModel.SelectedProperty = value; }
        }
        public string ExpressionType
        {
            get { return _concurrentDependencySettingViewModel.ExpressionType; }
        }
        public ICommand SetDependencyCommand
        {
            get { return _concurrentDependencySettingViewModel.SetDependencyCommand; }
        }
        public ProductStructureItem ProductItemViewModel
        {
            get { return _concurrentProductStructureViewModel.ProductItemViewModel; }
        }
        public SelectionMode SelectionMode
        {
            get { return _concurrentProductStructureViewModel.SelectionMode; }
        }
        public Eldeza.Windows.Input.TreeViewItem.IFilterProvider FilterProvider
        {
            get { return _concurrentProductStructureViewModel.FilterProvider; }
        }
        public IContextMenuProvider ContextMenuProvider
        {
            get { return _concurrentProductStructureViewModel.ContextMenuProvider; }
        }

    }
}
