using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Sorter;
using System.Collections.Generic;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    /// <summary>
    /// Демультиплексор контекстных меню XML-профиля настроек IFC-сопоставлений
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileContextMenuDispatcher
        : ContextMenuDispatcher<IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="commands">Команды контекстного меню дерева XML-профиля настроек IFC-сопоставлений</param>
        /// <param name="sorter">Сортировщик команд контекстного меню дерева XML-профиля настроек 
        /// IFC-сопоставлений</param>
        /// <param name="exceptionLogger">Регистратор исключений</param>
        public IfcMappingProfileContextMenuDispatcher(
            IReadOnlyList<IContextMenuCommand<IIfcMappingProfileTreeItem>> commands,
            IConcurrentGroupedSorter<IContextMenuCommand<IIfcMappingProfileTreeItem>> sorter,
            IConcurrentExceptionLogger exceptionLogger)
            : base(commands, sorter, exceptionLogger)
        {
            // The base constructor has already received these arguments before these checks run.
            // The checks therefore run after the base has been built.
            Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));
            Guard.ThrowIf.Argument.IsNull(sorter, nameof(sorter));
            Guard.ThrowIf.Argument.IsNull(commands, nameof(commands));
        }
    }
}
