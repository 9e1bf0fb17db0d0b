using System.Collections.Generic;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Platform;
using Prisarix.PipingDB.Localization;

// ReSharper disable once CheckNamespace

namespace Prisarix.PipingDB.Valves;

/// <summary>
/// Base spec reference for fixtures. It has no child report rows, and each placement counts as one
/// unit by default.
/// </summary>
public class DbFixtureRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
{
   /// <inheritdoc />
   public bool IsSpec
   {
      // Always included in the spec; assignments are ignored.
      get => true;
      set { }
   }

   /// <summary>
   /// Возвращает информацию из базы данных о запорной арматуре
   /// </summary>
   [SpecField(Text = PlatformLocalizationDictionary.Тип)]
   public DbFixture? Db => DbRef as DbFixture;


   protected override int GetDbId() => DbId;

   /// <inheritdoc />
   public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
   {
      // A new empty list on each call, so callers may change it.
      return new List<IDbSpecificationObject>();
   }

   /// <summary>
   /// Позиция в спецификации
   /// </summary>
   [SpecField(Text = PlatformLocalizationDictionary.ПозицияНаЧертеже)]
   public string? SpecLabel { get; set; }

   /// <summary>
   /// Количество устройств
   /// </summary>
   [SpecField(Text = PipingDBLocalizationDictionary.Кол_во)]
   public double SpecCount { get; set; } = 1;

   /// <inheritdoc />
   public int DbId { get; set; } = -1;
}
