using System.Threading.Tasks;

using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;

using Guard;

namespace Eldeza.Constructions.ClientCommands.AddChildConstruction;

/// <summary>
/// Представляет исполнителя команды добавления дочернего конструктива в модель.
/// </summary>
[ContextMenuCommand(typeof(AddChildConstructionCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class AddChildConstructionCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProductItem>
{
   #region Конструктор

   /// <summary>
   /// Инициализирует новый объект типа <see cref="AddChildConstructionCommandExecutor"/>
   /// для добавления дочернего конструктива в модель.
   /// </summary>
   /// <param name="dialog">Диалог для получения команды вставки дочернего конструктива в модель изделия.</param>
   /// <param name="commandsClient">Сервис для запуска команд вставки конструктива в модель на сервере.</param>
   /// <param name="modalWindowService">Сервис событий для модальных окон.</param>
   /// <param name="eventPublisher">Класс для трансляции события о изменении модели произведения.</param>
   public AddChildConstructionCommandExecutor(IAddChildConstructionDialog dialog,
                                              IConcurrentRepositoryCommandsClient commandsClient,
                                              Core.Wpf.IModalWindowService modalWindowService,
                                              IConcurrentEventPublisher eventPublisher)
   {
      // All four dependencies are checked before any field is set, so a failing constructor leaves
      // no half-built executor.
      Guard.ThrowIf.Argument
         .IsNull(dialog);

      Guard.ThrowIf.Argument
         .IsNull(commandsClient);

      Guard.ThrowIf.Argument
         .IsNull(modalWindowService);

      Guard.ThrowIf.Argument
         .IsNull(eventPublisher);

      _dialog = dialog;
      _commandsClient = commandsClient;
      _modalWindowService = modalWindowService;
      _eventPublisher = eventPublisher;
   }

   #endregion

   #region Методы

   /// <summary>
   /// Возвращает признак того, что команда может быть выполнена (запущена).
   /// </summary>
   /// <param name="item">Древовидный объект, в контексте которого запускается команда.</param>
   /// <returns>
   /// Возвращает <c>true</c>, если команда может быть выполнена (запущена), в противном случае <c>false</c>.
   /// </returns>
   protected override bool CanExecute(ProductItem item)
   {
      Guard.ThrowIf.Argument.IsNull(item);
      // The command is offered only on products of the constructions category; every other tree
      // item hides or disables it.
      return item.Category.Equals(BuiltInCategories.Constructions);
   }

   /// <summary>
   /// Асинхронно выполняет команду.
   /// </summary>
   /// <param name="item">Древовидный объект, в контексте которого запускается команда.</param>
   /// <returns>Задача асинхронного выполнения команды.</returns>
   protected override async Task ExecuteAsync(ProductItem item)
   {
      // The product id of the chosen tree item is what the dialog uses to build the insert
      // command.
      Guard.ThrowIf.Argument.IsNull(item);

      // Запрашиваем команду у пользователя
      if (!_dialog.TryAskForCommand(item.Id, out var command))
      {
         // A cancelled dialog ends the command quietly: nothing is sent to the server and nothing
         // is reported.
         return;
      }

      // Выполняем команду
      var output = await _commandsClient.ExecuteCommandAsync(command).ConfigureAwait(true);

      // Проверяем результат выполнения команды
      CommandFailureReporting.ShowFailureOrNotifyWarnings(output, _modalWindowService,
                                                          _eventPublisher);
   }

   #endregion

   /// <summary>
   /// Диалог для получения команды вставки дочернего конструктива в модель изделия.
   /// </summary>
   private readonly IAddChildConstructionDialog _dialog;

   /// <summary>
   /// Сервис для запуска команд вставки конструктива в модель на сервере.
   /// </summary>
   private readonly IConcurrentRepositoryCommandsClient _commandsClient;

   /// <summary>
   /// Сервис событий для модальных окон.
   /// </summary>
   private readonly Core.Wpf.IModalWindowService _modalWindowService;

   /// <summary>
   /// Класс для трансляции события о изменении модели произведения.
   /// </summary>
   private readonly IConcurrentEventPublisher _eventPublisher;
}
