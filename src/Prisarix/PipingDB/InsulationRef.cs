/*
 * References one Insulation record as a specification row and turns its SpecCount into a count of
 * measure units. The pipe diameter fixed at construction is passed to
 * Insulation.GetVolumePerMeasureUnit. SpecUnitCount and MeasureUnit apply the same checks, so the
 * unit matches the divided count. Every calculated member reads Db, which throws when DbRef is not
 * an Insulation.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

// ReSharper disable CheckNamespace
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMemberInSuper.Global

namespace Prisarix.PipingDB;

/// <summary>
/// Представляет собой ссылку на объект из базы данных изоляции трубопроводов
/// </summary>
[DbMapType(typeof(Insulation))]
[SpecTable(Text = PipingDBLocalizationDictionary.Изоляция, Category = PipingDBLocalizationDictionary.Трубы)]
public sealed class InsulationRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
{
   /// <summary>
   /// Set only by the constructors; the parameterless one gives 0, so the record's stored diameter
   /// wins in Math.Max.
   /// </summary>
   private readonly double _pipeOutDiameter;

   /// <summary>
   /// Инициализация экземпляра
   /// </summary>
   public InsulationRef()
      :this(0)
   {
   }

   /// <summary>
   /// Инициализация экземпляра
   /// </summary>
   /// <param name="pipeOutDiameter">Внешний диаметр трубопровода</param>
   public InsulationRef(double pipeOutDiameter)
   {
      _pipeOutDiameter = pipeOutDiameter;
   }

   /// <summary>
   /// Возвращает информацию из базы данных о конкретной изоляции трубопровода
   /// </summary>
   [SpecField(Text = PlatformLocalizationDictionary.Тип)]
   public Insulation Db => DbRef as Insulation ?? throw new NullReferenceException();

   /// <summary>
   /// Returns the static object stored by Insulation.SetEmptyObject.
   /// </summary>
   protected override IDbObject EmptyDbRef() => Insulation.EmptyObjRef;

   public int DbId { get; set; }

   public Type DbIdType => EmptyDbRef().GetType();

   protected override int GetDbId() => DbId;

   /// <summary>
   /// There are no child report objects; a new empty list is returned on each call.
   /// </summary>
   public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) => new();

   /// <summary>
   /// Количество устройств
   /// </summary>
   [SpecField(Text = PlatformLocalizationDictionary.Количество)]
   public double SpecCount { get; set; }

   /// <summary>
   /// Возможное целочисленное количество единиц выпускаемого устройства
   /// </summary>
   [SpecField(Text = PlatformLocalizationDictionary.Количество_УпаковкаКолличествоВУпаковке)]
   public double SpecUnitCount
   {
      get
      {
         // Volume-type records and records with zero thickness keep SpecCount unchanged.
         if (!IsInsulationThickness)
            return SpecCount;

         var volume = GetVolumePerMeasureUnit();
         // Guards against division by zero. Otherwise, SpecCount 0.0471 with 0.02356 per metre
         // gives about 2.
         return volume > 0
            ? SpecCount / volume
            : SpecCount;
      }
   }

   /// <summary>
   /// Единица измерения количества
   /// </summary>
   [SpecField(Text = PlatformLocalizationDictionary.ЕдиницаИзмерения)]
   public string MeasureUnit
   {
      get
      {
         if (!IsInsulationThickness)
            return PlatformLocalizationDictionary.шт.GetLocalizedString();

         // These checks mirror SpecUnitCount and fall back to pieces, so the unit agrees with
         // whether the count was divided.
         if (GetVolumePerMeasureUnit() <= 0)
            return PlatformLocalizationDictionary.шт.GetLocalizedString();

         // Mat counts in square metres and Cylinder in metres, matching the per-unit volumes
         // Insulation computes.
         return Db.InsulationStructureType switch
         {
            InsulationType.Mat => PlatformLocalizationDictionary.м2.GetLocalizedString(),
            InsulationType.Cylinder => PlatformLocalizationDictionary.м.GetLocalizedString(),
            InsulationType.Volume => PlatformLocalizationDictionary.шт.GetLocalizedString(),
            _ => throw new ArgumentOutOfRangeException()
         };
      }
   }

   private double GetVolumePerMeasureUnit() => Db.GetVolumePerMeasureUnit(_pipeOutDiameter);

   /// <inheritdoc />
   public bool IsSpec
   {
      // Always included in the specification; the setter discards assignments.
      get => true;
      set { }
   }

   /// <summary>
   /// True only for Mat or Cylinder records with positive thickness; an undefined type throws from
   /// Insulation.IsInsulationThickness.
   /// </summary>
   public bool IsInsulationThickness => Db.IsInsulationThickness && Db.InsulationThickness > 0;
}
