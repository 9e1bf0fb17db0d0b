/*
 * Describes a tap or valve record whose category path starts with its tap type, so changes to
 * TapType are bracketed with category change notifications.
 */
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;

namespace Prisarix.PipingDB.Valves;

/// <summary>
/// Краны и вентиля
/// </summary>
[DataType(Name = "Tap", Text = PipingDBLocalizationDictionary.КраныИВентиля, Category = PipingDBLocalizationDictionary.Устройства_ЗапорнаяАрматура)]
public sealed class DbTap : DbMaterialFixture
{
   private TapType _tapType;

   /// <summary>
   /// Тип крана
   /// </summary>
   [PropertyOrder(201)]
   [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТипКрана, Category = PlatformLocalizationDictionary.СтатистикаИРасчеты,
                       DefaultValue = TapType.Gate)]
   public TapType TapType
   {
      get => _tapType;
      set
      {
         // Only an actual change raises the notifications, with Changing before and Changed after
         // the new type is stored, because Category depends on it.
         if (_tapType != value)
         {
            OnCategoryChanging();
            _tapType = value;
            OnCategoryChanged();
         }
      }
   }

   /// <summary>
   /// Назначение крана
   /// </summary>
   [PropertyOrder(202)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Назначение, Category = PlatformLocalizationDictionary.СтатистикаИРасчеты,
                       DefaultValue = TapPurpose.Common)]
   public TapPurpose TapPurpose { get; set; }

   /// <summary>
   /// Stores the empty object shared by all DbTap instances, which DbTapRef returns.
   /// </summary>
   public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

   /// <summary>
   /// Builds the type's string value, then a backslash, then Sort; a null Sort leaves a trailing
   /// backslash with nothing after it.
   /// </summary>
   public override string Category => $"{this.TapType.GetStringValue()}\\{Sort ?? string.Empty}";

   /// <summary>
   /// Пустой объект БД
   /// </summary>
   public static IDbObject EmptyObjRef { get; private set; } = null!;
}
