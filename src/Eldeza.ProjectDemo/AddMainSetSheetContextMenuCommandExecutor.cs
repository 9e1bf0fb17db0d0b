using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ProjectDemo;

/// <summary>
/// Исполнитель неисполняемой команды контекстного меню родительского элемента
/// дерева изделий по имени.
/// </summary>
[ContextMenuCommand(
    typeof(AddMainSetSheetContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class AddMainSetSheetContextMenuCommandExecutor :
    AddDocumentationSetViewByTitleContextMenuCommandExecutorBase
{
    /// <summary>
    /// Создаёт экземпляр описателя команды контекстного меню родительского элемента
    /// дерева изделий.
    /// </summary>
    public AddMainSetSheetContextMenuCommandExecutor(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentDataCacheWithCreation<IProductData> productDataCache,
        IValueInputDialog valueInputDialog) : base(commandsClient, productDataCache, valueInputDialog)
    {
        // The base constructor already checks these three arguments; the checks are repeated here
        // without changing the outcome.
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(productDataCache);
        Guard.ThrowIf.Argument.IsNull(valueInputDialog);
    }


    /// <summary>
    /// Вид документального представления.
    /// </summary>
    protected override DocumentationSubtype Kind => DocumentationSubtype.MainSetSheet;


    /// <summary>
    /// Заголовок окна.
    /// </summary>
    protected override string WindowTitle => Resources.Strings.MainSetSheetAddition;


    /// <summary>
    /// Метка для поля "заголовок".
    /// </summary>
    protected override string TitleFieldLabel => Resources.Strings.SheetTitle_;
    /// <summary>
    /// Водяной знак для поля "заголовок".
    /// </summary>
    protected override string TitleWatermark => Resources.Strings.EnterSheetTitle;


    /// <summary>
    /// Создаёт команду.
    /// </summary>
    /// <param name="productId">Уникальный в рамках проекта идентификатор изделия.
    /// <br/>Не является <see langword="null"/>.</param>
    /// <param name="value">Введённое значение.</param>
    /// <returns>Команда.</returns>
    /// <exception cref="ArgumentNullException">Значение параметра
    /// <paramref name="value"/> является <see langword="null"/>.</exception>
    protected override IFallibleRepositoryCommand<EmptyOutput> CreateCommand(
        ModelId productId, string value)
    {
        // The base class passes on whatever the dialog returned, so a null value from the dialog
        // would stop here with an exception.
        Guard.ThrowIf.Argument.IsNull(value);
        // The value entered becomes the sheet title of the new main set sheet.
        return new AddMainSetSheetCommand(productId, value);
    }
}
