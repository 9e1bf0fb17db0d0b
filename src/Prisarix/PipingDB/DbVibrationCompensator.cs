using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform.Localization;

namespace Prisarix.PipingDB
{
  /// <summary>
  /// Компенсатор между подвижным и неподвижным агрегатом или конструкцией с крежимоуправляемым фланцем присоеденительных размеров.
  /// </summary>
  [DataType(Name = "Compensator", Text = PipingDBLocalizationDictionary.Виброкомпенсатор, Category = PipingDBLocalizationDictionary.Устройства_Компенсаторы)]
  public sealed class DbVibrationCompensator : DbFixture
  {
    #region Реализация DbObject

    /// <summary>
    /// Установить ссылку на нулевой объект.
    /// </summary>
    /// <param name="emptyObject">Объект для установки в смепени</param>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
      // The object is written to a static property, so it is shared by all instances. The last
      // call wins.
      EmptyObjRef = emptyObject;
    }

    #endregion

    #region Свойства

    /// <summary>
    /// Нулевой объект для ссылок.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    #endregion
  }
}
