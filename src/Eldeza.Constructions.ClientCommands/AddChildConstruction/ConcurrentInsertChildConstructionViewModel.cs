using Eldeza.Constructions.ClientLogic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

using Guard;


namespace Eldeza.Constructions.ClientCommands.AddChildConstruction;

/// <summary>
/// Представляет модель представления диалога добавления дочернего конструктива в изделие.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInsertChildConstructionViewModel
   : Constructions.ClientCommands.InsertConstruction.ConcurrentInsertConstructionViewModelBase,
     IConcurrentInsertChildConstructionViewModel
{
   #region Конструктор

   /// <summary>
   /// Инициализирует новый объект типа <see cref="ConcurrentInsertChildConstructionViewModel"/>
   /// для управления представлением диалога вставки дочернего конструктива в модель.
   /// </summary>
   /// <param name="constructionProductsProvider">Класс для получения доступных к выбору произведений.</param>
   /// <param name="hostProductId">Идентификатор модели изделия.</param>
   public ConcurrentInsertChildConstructionViewModel(IConcurrentConstructionProductsProvider constructionProductsProvider,
                                                     ModelId hostProductId)
      : base(constructionProductsProvider, hostProductId)
   {
      // The base constructor has already received this argument; the check here repeats its
      // contract.
      Guard.ThrowIf.Argument
         .IsNull(constructionProductsProvider);
   }

   #endregion

   #region Свойства (IConcurrentInsertChildConstructionViewModel)

   /// <summary>
   /// Возвращает или задает шифр конструктива.
   /// </summary>
   public string ConstructionNumber
   {
      get => _constructionNumber;
      set
      {
         // Null is rejected so the value stays a non-null string from its empty start, which the
         // command creation relies on.
         Guard.ThrowIf.Argument.IsNull(value);
         // The change is always raised, even when the same text is assigned again.
         _constructionNumber = value;
         OnPropertyChanged(nameof(ConstructionNumber));
      }
   }

   /// <summary>
   /// Возвращает или задает наименование конструктива.
   /// </summary>
   public string ConstructionName
   {
      get => _constructionName;
      set
      {
         // Same rule as for the code: null is refused, an empty string is accepted.
         Guard.ThrowIf.Argument.IsNull(value);
         _constructionName = value;
         OnPropertyChanged(nameof(ConstructionName));
      }
   }

   #endregion

   /// <summary>
   /// Шифр конструктива.
   /// </summary>
   private string _constructionNumber = string.Empty;

   /// <summary>
   /// Наименовааие конструктива
   /// </summary>
   private string _constructionName = string.Empty;
}
