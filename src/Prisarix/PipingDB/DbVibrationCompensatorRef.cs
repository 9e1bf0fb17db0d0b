/*
 * Reference to a vibration compensator record, shown in specification tables as a typed value and
 * falling back to a shared empty object when unset.
 */
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;

namespace Prisarix.PipingDB
{
  /// <summary>
  /// Ссылка на виброкомпенсатор.
  /// </summary>
  [SpecTable(Text = PipingDBLocalizationDictionary.Виброкомпенсатор, Category = PipingDBLocalizationDictionary.Арматура)]
  [DbMapType(typeof(DbVibrationCompensator))]
  public sealed class DbVibrationCompensatorRef : DbFixtureRef
  {
    /// <summary>
    ///  Виброкомпенсатор.
    /// </summary>
    [SpecField(Text = Prisarix.Platform.Localization.PlatformLocalizationDictionary.Тип)]
    public DbVibrationCompensator Db => DbRef as DbVibrationCompensator;

    /// <summary>
    /// Инициализировать объект нулевой ссылки.
    /// </summary>
    protected override IDbObject EmptyDbRef()
    {
      // This static value is set by DbVibrationCompensator.SetEmptyObject and is null until that
      // has been called.
      return DbVibrationCompensator.EmptyObjRef;
    }
  }
}
