using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ProjectDemo;

/// <summary>
/// Исполнитель неисполняемой команды контекстного меню родительского элемента
/// дерева изделий по имени.
/// </summary>
[ContextMenuCommand(
    typeof(AddAttachedDocumentContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class AddAttachedDocumentContextMenuCommandExecutor :
    AddDocumentationSetViewByCodeAndTitleContextMenuCommandExecutorBase
{
    /// <summary>
    /// Создаёт экземпляр описателя команды контекстного меню родительского элемента
    /// дерева изделий.
    /// </summary>
    public AddAttachedDocumentContextMenuCommandExecutor(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentDataCacheWithCreation<IProductData> productDataCache,
        ICodeAndTitleInputDialog codeAndTitleInputDialog) :
        base(commandsClient, productDataCache, codeAndTitleInputDialog)
    {
        // The base constructor already checks these three arguments; the checks are repeated here
        // without changing the outcome.
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(productDataCache);
        Guard.ThrowIf.Argument.IsNull(codeAndTitleInputDialog);
    }


    /// <summary>
    /// Вид документального представления.
    /// </summary>
    protected override DocumentationSubtype Kind => DocumentationSubtype.AttachedDocument;


    /// <summary>
    /// Заголовок окна.
    /// </summary>
    protected override string WindowTitle => Resources.Strings.AttachedDocumentAddition;


    /// <summary>
    /// Метка для поля "код".
    /// </summary>
    protected override string CodeFieldLabel => Resources.Strings.DocumentTypeCode_;
    /// <summary>
    /// Водяной знак для поля "код".
    /// </summary>
    protected override string CodeWatermark => Resources.Strings.EnterDocumentTypeCode;


    /// <summary>
    /// Метка для поля "заголовок".
    /// </summary>
    protected override string TitleFieldLabel => Resources.Strings.AttachedDocumentTitle_;


    /// <summary>
    /// Создаёт команду.
    /// </summary>
    /// <param name="productId">Уникальный в рамках проекта идентификатор изделия.
    /// <br/>Не является <see langword="null"/>.</param>
    /// <param name="code">Код представления.</param>
    /// <param name="title">Заголовок.</param>
    /// <returns>Команда.</returns>
    /// <exception cref="ArgumentNullException">Значение параметра
    /// <paramref name="code"/> является <see langword="null"/>.</exception>
    /// <exception cref="ArgumentNullException">Значение параметра
    /// <paramref name="title"/> является <see langword="null"/>.</exception>
    protected override IFallibleRepositoryCommand<EmptyOutput> CreateCommand(
        ModelId productId, string code, string title)
    {
        // The base class passes on whatever the dialog returned, so a null code or title from the
        // dialog would stop here with an exception.
        Guard.ThrowIf.Argument.IsNull(code);
        Guard.ThrowIf.Argument.IsNull(title);
        // The code field holds the document type code for an attached document, as the dialog
        // labels set above show.
        return new AddAttachedDocumentCommand(productId, code, title);
    }
}
