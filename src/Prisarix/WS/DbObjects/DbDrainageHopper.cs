/*
 * Describes a drainage hopper as a vertical pipe device, together with its specification
 * reference. DbDrainageHopperRef does not use DbConsumerRef. It derives from RefToDbObject and
 * itself implements the quantity (default 1), the id (default -1), the always-true IsSpec and an
 * empty child-row list, with no label or mounting height. Its empty object is a static on
 * DbDrainageHopper, set by SetEmptyObject and null until then.
 */
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Graphic.Db;
using Prisarix.PipingDB.Localization;
using Prisarix.WS.DbObjects;
using System.Collections.Generic;
using Prisarix.PipingDB.WS.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// Воронка дренажная
    /// </summary>
    [DbMapType(typeof(DbDrainageHopper))]
    [SpecTable(
        Text = PipingDBLocalizationDictionary.Воронкадренажная,
        Category = PlatformLocalizationDictionary.ПолоСпец
    )]
    public sealed class DbDrainageHopperRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
    {
        /// <summary>
        /// Объект воронки дренажной
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbDrainageHopper Db => this.DbRef as DbDrainageHopper;

        /// <summary>
        /// Returns the shared static, so the result is null if no DbDrainageHopper has had
        /// SetEmptyObject called yet.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbDrainageHopper.EmptyObjRef;
        }

        /// <summary>
        /// A drainage hopper has no nested rows. Each call builds a new empty list whatever filter
        /// is passed.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }

        /// <summary>
        /// The setter drops any assigned value, so the flag reads true in every case.
        /// </summary>
        public bool IsSpec { get => true; set { } }

        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        public int DbId { get; set; } = -1;
        /// <summary>
        /// Returns the public DbId directly; it is -1 until something assigns an id.
        /// </summary>
        protected override int GetDbId()
        {
            return DbId;
        }
        /// <summary>
        /// Описывает о составе
        /// </summary>
        [SpecField(Text = PipingDBLocalizationDictionary.КоличествоВГнезде_на_три_четыре_)]
        public double SpecCount { get; set; } = 1;

    }

    /// <summary>
    /// Воронка дренажная
    /// </summary>
    [DataType(
        Name = "DrainageHopper",
        Text = PipingDBLocalizationDictionary.Воронкадренажная,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbDrainageHopper : DbVertPipeDevice
    {
        /// <summary>
        /// Stores into a static, so one call sets the empty object for every drainage hopper
        /// reference.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// Each device type keeps its own static, and the private setter limits writes to
        /// SetEmptyObject.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
