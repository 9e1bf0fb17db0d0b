using Eldeza.ContextMenu;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Eldeza.ProjectDemo;

/// <summary>
/// Базовый класс членов исполнителя неисполняемой команды контекстного меню
/// предка элемента дерева изделий, добавляющей представление документальной основы.
/// </summary>
internal abstract class AddDocumentationSetViewContextMenuCommandExecutorBase :
    ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    /// <summary>
    /// This cache is read only in CanExecuteImpl, to check whether the documentation set can take
    /// another view of this Kind.
    /// </summary>
    private readonly IConcurrentDataCacheWithCreation<IProductData> _productDataCache;


    /// <summary>
    /// Вид документального представления.
    /// </summary>
    protected abstract DocumentationSubtype Kind { get; }


    /// <summary>
    /// Создаёт экземпляр описателя команды контекстного меню элемента дерева изделий.
    /// </summary>
    protected AddDocumentationSetViewContextMenuCommandExecutorBase(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentDataCacheWithCreation<IProductData> productDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(productDataCache);
        _commandsClient = commandsClient;
        _productDataCache = productDataCache;
    }


    /// <summary>
    /// Выполняет проверку приемлемости исполнения команды.
    /// </summary>
    /// <param name="item">Элемент дерева.</param>
    /// <returns>Значение, равное <see langword="true"/> в случае приемлемости и
    /// равное <see langword="false"/> в противном случае.</returns>
    protected override bool CanExecuteImpl(ProductItem item)
    {
        // The item must be a documentation set. If its data is not in the cache yet, the command
        // is offered anyway. If the data is there, it is offered only when the set's content
        // accepts this Kind.
        Guard.ThrowIf.Argument.IsNull(item);
        return item.Category.Equals(ModelsRepository.BasicData.BuiltInCategories.DocumentationSets) &&
            (!_productDataCache.GetOrAddDataCacheEntry(item.Id.AsUntyped()).TryGetData(out var data) ||
                data.GetDocumentationSetContent().CanAdd(Kind));
    }


    /// <summary>
    /// Пытается создать команду.
    /// </summary>
    /// <param name="productId">Уникальный в рамках проекта идентификатор изделия,
    /// которому принадлежит дерево изделий. <br/>Не является <see langword="null"/>.</param>
    /// <param name="command">Сформированная для создания исполняемая команда.</param>
    /// <returns>Значение, указывающее, была ли создана команда.</returns>
    protected abstract bool TryCreateCommand(
        ModelId productId,
        [MaybeNullWhen(false)] out IFallibleRepositoryCommand<EmptyOutput> command);


    /// <summary>
    /// Асинхронно исполняет команду.
    /// </summary>
    /// <param name="item">Коллекция элементов дерева, для которых исполняется
    /// команда. <para>Не является <see langword="null"/>.</para></param>
    protected sealed override Task ExecuteAsync(ProductItem item)
    {
        // ExecuteAsync is sealed so that every subclass sends its command the same way, once and
        // only when TryCreateCommand succeeds.
        Guard.ThrowIf.Argument.IsNull(item);
        if (TryCreateCommand(item.ModelId, out var command))
        {
            // The command is only sent, not awaited, so the returned task completes before the
            // repository applies it.
            _commandsClient.SendCommand(command);
        }
        return Task.CompletedTask;
    }
}
