using System.Windows;

using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Constructions.Commands;
using Eldeza.Core.Wpf;

using Guard;


namespace Eldeza.Constructions.ClientCommands.AddChildConstruction;

/// <summary>
/// Представляет диалог для получения команды вставки дочернего конструктива в модель изделия.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class AddChildConstructionDialog : ConstructionDialogBase<IConcurrentInsertChildConstructionViewModel>,
                                                   IAddChildConstructionDialog
{
   #region Конструктор

   /// <summary>
   /// Инициализирует новый объект типа <see cref="AddChildConstructionDialog"/>.
   /// </summary>
   /// <param name="lifetime">Сервис управления временем жизни объектов.</param>
   /// <param name="modalWindowService">Сервис событий для модальных окон.</param>
   /// <param name="viewModelFactory">Фабрика для создания объектов ViewModel.</param>
   public AddChildConstructionDialog(ILifetime lifetime,
                                     IModalWindowService modalWindowService,
                                     IFactory<ModelId, IConcurrentInsertChildConstructionViewModel> viewModelFactory)
      : base(lifetime, modalWindowService, viewModelFactory)
   {
      // The base constructor has already run with these arguments; these checks repeat its
      // contract here.
      Guard.ThrowIf.Argument
         .IsNull(lifetime);

      Guard.ThrowIf.Argument
         .IsNull(modalWindowService);

      Guard.ThrowIf.Argument.IsNull(viewModelFactory);
   }

   #endregion

   #region Методы (ConstructionDialogBase)

   /// <summary>
   /// Создает окно диалога.
   /// </summary>
   /// <param name="viewModel">Модель представления диалога.</param>
   /// <returns>Окно диалога.</returns>
   protected override Window CreateWindow(IConcurrentInsertChildConstructionViewModel viewModel)
   {
      Guard.ThrowIf.Argument.IsNull(viewModel);
      return new AddChildConstructionWindow(viewModel);
   }

   /// <summary>
   /// Создает команду.
   /// </summary>
   /// <param name="productId">Идентификатор модели изделия.</param>
   /// <param name="viewModel">Модель представления диалога.</param>
   /// <returns>Команда.</returns>
   protected override IFallibleRepositoryCommand<ProductInstanceId> CreateCommand(ProductId productId,
                                                                                  IConcurrentInsertChildConstructionViewModel viewModel)
   {
      // A default ProductId is rejected before it can reach the command.
      Guard.ThrowIf.Argument.IsStructNotInitialized(!productId.IsEmpty(), nameof(productId));
      Guard.ThrowIf.Argument.IsNull(viewModel);

      var selectedConstruction = viewModel.SelectedConstruction;
      // The window must not allow a dialog to be confirmed with no construction selected; if it
      // does, this throws instead of sending an insert without a source.
      Guard.ThrowIf.Variable.IsNull(selectedConstruction);

      // The new construction goes into the chosen product's model as a structure child, using the
      // placement, code and name typed in the dialog.
      return new InsertConstructionAsStructureChildCommand(productId.ModelId, selectedConstruction.Id,
                                                           viewModel.Placement, viewModel.ConstructionNumber,
                                                           viewModel.ConstructionName);
   }

   #endregion
}
