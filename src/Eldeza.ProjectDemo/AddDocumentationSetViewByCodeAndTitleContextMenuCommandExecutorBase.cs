using Eldeza.ContextMenu;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ProjectDemo;

/// <summary>
/// Исполнитель, имя которого вводится с клавиатуры, неисполняемой команды
/// контекстного меню предка элемента дерева изделий, добавляющей представление
/// документальной основы.
/// </summary>
internal abstract class AddDocumentationSetViewByCodeAndTitleContextMenuCommandExecutorBase :
    AddDocumentationSetViewContextMenuCommandExecutorBase
{
    /// <summary>
    /// The dialog asks for two values, a code and a title, and the base class turns them into the
    /// command.
    /// </summary>
    private readonly ICodeAndTitleInputDialog _codeAndTitleInputDialog;


    /// <summary>
    /// Создаёт экземпляр описателя команды контекстного меню элемента дерева изделий.
    /// </summary>
    protected AddDocumentationSetViewByCodeAndTitleContextMenuCommandExecutorBase(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentDataCacheWithCreation<IProductData> productDataCache,
        ICodeAndTitleInputDialog codeAndTitleInputDialog) : base(commandsClient, productDataCache)
    {
        // The base constructor already checks the first two arguments; the dialog is checked here
        // because only this class keeps it.
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(productDataCache);
        Guard.ThrowIf.Argument.IsNull(codeAndTitleInputDialog);
        _codeAndTitleInputDialog = codeAndTitleInputDialog;
    }


    /// <summary>
    /// Заголовок окна.
    /// </summary>
    protected abstract string WindowTitle { get; }


    /// <summary>
    /// Метка для поля "код".
    /// </summary>
    protected abstract string CodeFieldLabel { get; }
    /// <summary>
    /// Водяной знак для поля "код".
    /// </summary>
    protected abstract string CodeWatermark { get; }


    /// <summary>
    /// Метка для поля "заголовок".
    /// </summary>
    protected abstract string TitleFieldLabel { get; }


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
    protected abstract IFallibleRepositoryCommand<EmptyOutput> CreateCommand(
        ModelId productId, string code, string title);


    /// <summary>
    /// Пытается создать команду.
    /// </summary>
    /// <param name="productId">Уникальный в рамках проекта идентификатор изделия,
    /// которому принадлежит дерево изделий. <br/>Не является <see langword="null"/>.</param>
    /// <param name="command">Сформированная для создания исполняемая команда.</param>
    /// <returns>Значение, указывающее, была ли создана команда.</returns>
    protected sealed override bool TryCreateCommand(
        ModelId productId,
        [MaybeNullWhen(false)] out IFallibleRepositoryCommand<EmptyOutput> command)
    {
        // Only the window title and the code and title labels come from the subclass; the title
        // watermark is always the shared EnterDocumentTitle string.
        if (_codeAndTitleInputDialog.TryGetCodeAndTitle(
            WindowTitle,
            CodeFieldLabel, CodeWatermark,
            TitleFieldLabel, Resources.Strings.EnterDocumentTitle,
            out var code, out var title))
        {
            // CreateCommand is called only after the dialog reports success, so a cancelled dialog
            // never builds a command.
            command = CreateCommand(productId, code, title);
            return true;
        }
        // With no command the caller sends nothing, so cancelling leaves the repository unchanged.
        command = default;
        return false;
    }
}
