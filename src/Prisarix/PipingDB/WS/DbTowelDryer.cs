/*
 * Describes a towel dryer as a pressure piping device that also carries a vertical axle spacing,
 * together with its specification reference. DbTowelDryerRef derives straight from RefToDbObject
 * and implements the specification and id interfaces itself. It repeats the quantity, IsSpec,
 * child-row and id members that DbConsumerRef gives other devices, but has no specification label
 * or mounting height. Its empty object is the static that DbTowelDryer.SetEmptyObject fills, and
 * that static stays null until the call is made.
 */
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.WS.DbObjects;
using System.Collections.Generic;
using Prisarix.PipingDB.WS.Localization;

namespace Prisarix.PipingDB.WS
{   
    /// <summary>
    /// Полотенцесушитель
    /// </summary>
    [DbMapType(typeof(DbTowelDryer))]
    [SpecTable(
        Text = PipingDBLocalizationDictionary.Полотенцесушитель,
        Category = PlatformLocalizationDictionary.ПолоСпец
    )]
    public sealed class DbTowelDryerRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
    {
        /// <summary>
        /// Полотенцесушитель
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbTowelDryer Db => this.DbRef as DbTowelDryer;

        /// <summary>
        /// Hands back the type-wide static, so the result is null if SetEmptyObject has not yet run
        /// on any DbTowelDryer.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbTowelDryer.EmptyObjRef;
        }
        /// <summary>
        /// Описывает о составе
        /// </summary>
        [SpecField(Text = PipingDBLocalizationDictionary.КоличествоВГнезде_на_три_четыре_)]
        public double SpecCount { get; set; } = 1;

        /// <summary>
        /// A towel dryer yields no nested specification rows. Each call returns a new empty list
        /// whatever the filter is, so a caller can add to it without affecting other calls.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }

        /// <summary>
        /// The getter always reports true and the setter throws the value away, so assigning false
        /// has no effect.
        /// </summary>
        public bool IsSpec { get => true; set { } }

        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        public int DbId { get; set; } = -1;
        /// <summary>
        /// Reports the public DbId as it stands: whatever was last assigned, or -1 when nothing has
        /// been set.
        /// </summary>
        protected override int GetDbId()
        {
            return DbId;
        }

    }

    /// <summary>
    /// Полотенцесушитель
    /// </summary>
    [DataType(
        Text = PipingDBLocalizationDictionary.Полотенцесушитель,
        Category = PipingDBLocalizationDictionary.Водоснабжение
    )]
    public sealed class DbTowelDryer : DbPressurePipingDevice
    {
        /// <summary>
        /// Вертикальное межосевое расстояние
        /// </summary>
        [PropertyOrder(303)]
        [DataFieldPrimitive(
            Text = PipingDBWsLocalizationDictionary.ВертикальноеМежосевоеРасстояние,
            Category = PlatformLocalizationDictionary.ППУ,
            Description = PipingDBWsLocalizationDictionary.МежосевоеРасстояниеПодключения_поВертикали_)]
        public double VertAxleSpacing { get; set; }

        /// <summary>
        /// Stores the value in a static, so one call on any instance sets the empty object that all
        /// towel dryer references return.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
