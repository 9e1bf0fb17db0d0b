using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.PipingDB.Localization;

// ReSharper disable once CheckNamespace
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMemberInSuper.Global

namespace Prisarix.PipingDB.Valves;

/// <summary>
/// Данные о конденсатоотводчике
/// </summary>
[DataType(Name = nameof(CondensateDrain), Text = PipingDBLocalizationDictionary.Конденсатоотводчик,
          Category = PipingDBLocalizationDictionary.Устройства_ЗапорнаяАрматура, Visible = false)]
public sealed class CondensateDrain : DbMaterialFixture
{
   /// <summary>
   /// The empty instance goes into a static shared by all condensate drains. Until it is set, the
   /// null-forgiving initializer leaves it null.
   /// </summary>
   public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

   /// <summary>
   /// Пустой объект БД
   /// </summary>
   public static IDbObject EmptyObjRef { get; private set; } = null!;
}
