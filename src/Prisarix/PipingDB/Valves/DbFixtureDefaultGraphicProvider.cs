/*
 * Chooses a default graphic for the fixture types listed in the attribute by ranking candidates on
 * how close their diameter is to the source object's diameter.
 */
using System;
using Prisarix.CAE.Model.BoM;
using Prisarix.Graphic.Db;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB.Environment;

// ReSharper disable once CheckNamespace

namespace Prisarix.PipingDB.Valves;

/// <summary>
/// Графическое представление элемента базы данных
/// </summary>
[DbDefaultGraphicStrategy(typeof(DbBolt), typeof(DbHeadRegulator), typeof(DbManometer), typeof(DbBranchPipe),
                          typeof(DbCleanout), typeof(DbCleanoutEnd), typeof(DbCompensatingSocket), typeof(DbSump),
                          typeof(DbWaterGauge), typeof(DbFireControllerFixture), typeof(DbThermometer), typeof(DbVibrationCompensator))]
public sealed class DbFixtureDefaultGraphicProvider : BestCompatibilityDefaultGraphicStrategy<DbFixture>
{
   /// <summary>
   /// Orders by absolute diameter difference: with source 50, x 40 and y 65 give 10 against 15, so
   /// the result is negative and x sorts first.
   /// </summary>
   protected override int Compare(DbFixture x, DbFixture y)
   {
      double diffX = Math.Abs(SourceObject.Diameter - x.Diameter);
      double diffY = Math.Abs(SourceObject.Diameter - y.Diameter);
      return diffX.CompareTo(diffY);
   }
}
