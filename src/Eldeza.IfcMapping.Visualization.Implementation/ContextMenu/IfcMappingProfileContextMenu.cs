/*
 * Sets up the context menu for IFC mapping profile tree items. A sorter orders the menu's commands
 * by their Id, using an ordering file in the common settings folder. Three descriptors supply the
 * entries for adding class translation rules, family filters and family translation rules.
 * Executors are given for the first two. Each executor is tied to its descriptor by the
 * ContextMenuCommand attribute and works through IIfcMappingProfileTreeController: CanExecuteInner
 * asks the controller whether the action applies to the item, and ExecuteInner performs it.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Sorter;
using System.IO;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    /// <summary>
    /// Registered with the application lifetime tag, whereas the executors below are registered
    /// with the project lifetime tag. The sorter's ordering storage is built from the factory for
    /// the file "IfcMappingProfileContextMenuOrder.xml" inside the folder returned by
    /// GetCommonSettingsFolder, and each command is keyed by its Id.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentIfcMappingProfileContextMenuSorter : ConcurrentSorterByOrderingFile<IContextMenuCommand<IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem>>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ConcurrentIfcMappingProfileContextMenuSorter(Application.IApplicationInformation applicationInformation, Prisarix.Common.Logging.ILogger logger, Container.ILifetime lifetime, Container.IFactory<string, IConcurrentMenuGroupedOrderingStorage> menuGroupedOrderingStorageFactory)
            : base(menuGroupedOrderingStorageFactory.Create(lifetime, Path.Combine(applicationInformation.GetCommonSettingsFolder(), "IfcMappingProfileContextMenuOrder.xml")),
                   logger, command => command.Id)
        {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(menuGroupedOrderingStorageFactory, nameof(menuGroupedOrderingStorageFactory));
        }
    }

    /// <summary>
    /// Describes the menu entry for adding a class translation rule: a constant Id, a name read
    /// from localized resources, the shared plus icon, and a RootLocation created once for each
    /// descriptor instance.
    /// </summary>
    public sealed class IfcMappingProfileAddClassTranslationRuleContextMenuCommandDescriptor : IContextMenuCommandDescriptor<Visualization.TreeItems.IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id => "IfcMappingProfileAddClassTranslationRuleContextMenuCommand";

        /// <summary>
        /// Name
        /// </summary>
        public string Name => Resources.Strings.AddClassTranslationRule;

        /// <summary>
        /// Icon
        /// </summary>
        public System.Drawing.Bitmap Icon => ClientUI.CommonControls.Resources.Images.Plus16;

        /// <summary>
        /// Location
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }

    /// <summary>
    /// The attribute ties this executor to its descriptor type and to the project lifetime tag. The
    /// generic argument makes its inner methods receive IfcMappingProfileVersionTreeItem items, so
    /// class translation rules are added under a version node.
    /// </summary>
    [ContextMenuCommand(typeof(IfcMappingProfileAddClassTranslationRuleContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileAddClassTranslationRuleContextMenuCommandExecutor : IfcMappingProfileContextMenuCommandExecutor<TreeItems.IfcMappingProfileVersionTreeItem>
    {
        /// <summary>
        /// Controller that both decides whether a class translation rule can be added and adds it.
        /// </summary>
        private readonly IIfcMappingProfileTreeController _treeController;

        /// <summary>
        /// Конструктор
        /// </summary>
        public IfcMappingProfileAddClassTranslationRuleContextMenuCommandExecutor(IIfcMappingProfileTreeController treeController)
        {
            Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));

            _treeController = treeController;
        }

        /// <summary>
        /// Проверить, что команда может быть выполнена
        /// </summary>
        protected override bool CanExecuteInner(TreeItems.IfcMappingProfileVersionTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // Whether the rule may be added is decided entirely by the tree controller; this
            // executor adds no condition of its own.
            return _treeController.CanAddClassTranslationRuleTo(item);
        }

        /// <summary>
        /// Выполнить команду
        /// </summary>
        protected override void ExecuteInner(TreeItems.IfcMappingProfileVersionTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // The controller performs the addition for the given version item.
            _treeController.AddClassTranslationRuleTo(item);
        }
    }

    /// <summary>
    /// Same shape as the class translation rule descriptor, used for adding a family filter.
    /// </summary>
    public sealed class IfcMappingProfileAddFamilyFilterContextMenuCommandDescriptor : IContextMenuCommandDescriptor<Visualization.TreeItems.IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id => "IfcMappingProfileAddFamilyFilterContextMenuCommand";

        /// <summary>
        /// Name
        /// </summary>
        public string Name => Resources.Strings.AddFamilyFilter;

        /// <summary>
        /// Icon
        /// </summary>
        public System.Drawing.Bitmap Icon => ClientUI.CommonControls.Resources.Images.Plus16;

        /// <summary>
        /// Location
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }

    /// <summary>
    /// Bound to the family filter descriptor in the project lifetime scope. Its inner methods
    /// receive instance filter tree items, under which family filters are added.
    /// </summary>
    [ContextMenuCommand(typeof(IfcMappingProfileAddFamilyFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileAddFamilyFilterContextMenuCommandExecutor : IfcMappingProfileContextMenuCommandExecutor<TreeItems.IfcMappingProfileInstanceFilterTreeItem>
    {
        private readonly IIfcMappingProfileTreeController _treeController;
        /// <summary>
        /// Used when the command runs, to obtain the family to filter by.
        /// </summary>
        private readonly FamiliesExplorer.Interfaces.IFamilyFacadeSelector _familyFacadeSelector;

        /// <summary>
        /// Конструктор
        /// </summary>
        public IfcMappingProfileAddFamilyFilterContextMenuCommandExecutor(IIfcMappingProfileTreeController treeController, FamiliesExplorer.Interfaces.IFamilyFacadeSelector familyFacadeSelector)
        {
            Guard.ThrowIf.Argument.IsNull(familyFacadeSelector, nameof(familyFacadeSelector));
            Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));

            _treeController = treeController;
            _familyFacadeSelector = familyFacadeSelector;
        }

        /// <summary>
        /// Проверить, что команда может быть выполнена
        /// </summary>
        protected override bool CanExecuteInner(TreeItems.IfcMappingProfileInstanceFilterTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // Availability depends only on the controller. No family is chosen at this stage, so
            // the selector is not consulted here.
            return _treeController.CanAddFamilyFilterTo(item);
        }

        /// <summary>
        /// Выполнить команду
        /// </summary>
        protected override void ExecuteInner(TreeItems.IfcMappingProfileInstanceFilterTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // TrySelect hands back the chosen family through its out parameter. When it returns
            // false, ExecuteInner ends without touching the tree and no filter is added.
            if (_familyFacadeSelector.TrySelect(out var family))
            {
                // The family is passed on only after a successful selection.
                _treeController.AddFamilyFilterTo(item, family);
            }
        }
    }

    /// <summary>
    /// Descriptor for adding a family translation rule, with the same icon and root location as the
    /// other two descriptors.
    /// </summary>
    public sealed class IfcMappingProfileAddFamilyTranslationRuleContextMenuCommandDescriptor : IContextMenuCommandDescriptor<Visualization.TreeItems.IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id => "IfcMappingProfileAddFamilyTranslationRuleContextMenuCommand";

        /// <summary>
        /// Name
        /// </summary>
        public string Name => Resources.Strings.AddFamilyTranslationRule;

        /// <summary>
        /// Icon
        /// </summary>
        public System.Drawing.Bitmap Icon => ClientUI.CommonControls.Resources.Images.Plus16;

        /// <summary>
        /// Location
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
