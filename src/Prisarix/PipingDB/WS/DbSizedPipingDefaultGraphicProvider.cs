using System;
using Prisarix.Graphic.Db;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB.WS
{
    /// <summary>
    /// Провайдер графического образа устройства водоснабжения и канализации
    /// </summary>
    [DbDefaultGraphicStrategy(new Type[] {
        //Устройства
        typeof (DbBath),
        typeof (DbBidet),
        typeof (DbDrainageHopper),
        typeof (DbDrinkingFountain),
        typeof (DbFloorCup),
        typeof (DbFloorDrain),
        typeof (DbFunnel),
        typeof (DbMixer),
        typeof (DbPan),
        typeof (DbPump),
        typeof (DbShower),
        typeof (DbShowerPan),
        typeof (DbSink),
        typeof (DbUrinal),
        typeof (DbWashBowl),
        typeof (DbWashStand),
        typeof (DbWateringTap),

        //Санитариат
        typeof (DbHydrant), 
        typeof (DbFireCock), 
        typeof (DbTowelDryer), 
        typeof (DbWasher), 
        typeof (DbDishwasher)
        })]
    public sealed class DbSizedPipingDefaultGraphicProvider : BestCompatibilityDefaultGraphicStrategy<DbSizedPipingDevice>
    {
        #region  Методы

        /// <summary>
        /// Сравнить две модели
        /// </summary>
        /// <param name="x">Модель, которую надо сравнить</param>
        /// <param name="y">Модель, сравниваемая со первой</param>
        /// <returns>Положительное значение, если габариты первой модели дальше от габаритов исходного объекта, чем габариты второй</returns>
        protected override int Compare(DbSizedPipingDevice x, DbSizedPipingDevice y)
        {
            // Each size triple becomes a point, so width, depth and height count equally toward
            // closeness and no dimension is weighted.
            var sourcePoint = new Point3d(SourceObject.Width, SourceObject.Depth, SourceObject.Height);
            var xPoint = new Point3d(x.Width, x.Depth, x.Height);
            var yPoint = new Point3d(y.Width, y.Depth, y.Height);

            // This is the distance between the size points. Example: source 600 x 500 x 850, x 600
            // x 450 x 850 gives 50, y 650 x 500 x 900 gives about 70.7.
            var distX = (sourcePoint - xPoint).Length();
            var distY = (sourcePoint - yPoint).Length();

            // The result is negative when x is nearer, so x sorts first. Equal distances give 0
            // and neither model is preferred.
            return distX.CompareTo(distY);

        }


        #endregion
    }
}
