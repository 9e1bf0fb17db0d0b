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
internal abstract class AddDocumentationSetViewByTitleContextMenuCommandExecutorBase :
    AddDocumentationSetViewContextMenuCommandExecutorBase
{
    /// <summary>
    /// Dialog for a single value; the subclass decides whether that value is a name, a sheet title
    /// or a document title.
    /// </summary>
    private readonly IValueInputDialog _valueInputDialog;


    /// <summary>
    /// Создаёт экземпляр описателя команды контекстного меню элемента дерева изделий.
    /// </summary>
    protected AddDocumentationSetViewByTitleContextMenuCommandExecutorBase(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentDataCacheWithCreation<IProductData> productDataCache,
        IValueInputDialog valueInputDialog) : base(commandsClient, productDataCache)
    {
        // The base constructor already checks the first two arguments; the dialog is checked here
        // because only this class keeps it.
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(productDataCache);
        Guard.ThrowIf.Argument.IsNull(valueInputDialog);
        _valueInputDialog = valueInputDialog;
    }


    /// <summary>
    /// Заголовок окна.
    /// </summary>
    protected abstract string WindowTitle { get; }


    /// <summary>
    /// Метка для поля "заголовок".
    /// </summary>
    protected abstract string TitleFieldLabel { get; }
    /// <summary>
    /// Водяной знак для поля "заголовок".
    /// </summary>
    protected abstract string TitleWatermark { get; }


    /// <summary>
    /// Создаёт команду.
    /// </summary>
    /// <param name="productId">Уникальный в рамках проекта идентификатор изделия.
    /// <br/>Не является <see langword="null"/>.</param>
    /// <param name="value">Введённое значение.</param>
    /// <returns>Команда.</returns>
    /// <exception cref="ArgumentNullException">Значение параметра
    /// <paramref name="value"/> является <see langword="null"/>.</exception>
    protected abstract IFallibleRepositoryCommand<EmptyOutput> CreateCommand(
        ModelId productId, string value);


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
        // All three dialog texts come from the subclass, unlike the code-and-title base, which
        // shares one fixed title watermark.
        if (_valueInputDialog.TryGetValue(
            WindowTitle, TitleFieldLabel, TitleWatermark, out var value))
        {
            // CreateCommand is called only after the dialog reports success, so a cancelled dialog
            // never builds a command.
            command = CreateCommand(productId, value);
            return true;
        }
        // With no command the caller sends nothing, so cancelling leaves the repository unchanged.
        command = default;
        return false;
    }
}
