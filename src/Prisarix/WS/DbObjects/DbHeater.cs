/*
 * Describes a heater as a pressure piping device whose DataType attribute sets Visible to false,
 * together with its specification reference. DbHeaterRef derives straight from RefToDbObject
 * rather than DbConsumerRef. It implements its own quantity (default 1), id (default -1),
 * always-true IsSpec and empty child list, without a label or mounting height. The empty object
 * comes from a static on DbHeater that SetEmptyObject fills and that is null until then.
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
    /// Подогреватель
    /// </summary>
    [DbMapType(typeof(DbHeater))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.Подогреватель,
        Category = PlatformLocalizationDictionary.ПолоСпец
    )]
    public sealed class DbHeaterRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
    {
        /// <summary>
        /// Объект бойлера
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbHeater Db => this.DbRef as DbHeater;

        /// <summary>
        /// Returns the type-wide static, so the value is null if SetEmptyObject has not run on any
        /// heater.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbHeater.EmptyObjRef;
        }

        /// <summary>
        /// Heaters contribute no nested rows. Each call returns a new empty list and ignores the
        /// filter.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }

        /// <summary>
        /// Assigning false is silently ignored, because the getter always reports true.
        /// </summary>
        public bool IsSpec { get => true; set { } }

        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        public int DbId { get; set; } = -1;
        /// <summary>
        /// Returns DbId unchanged, which is -1 until an id is assigned.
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
    /// Подогреватель
    /// </summary>
    [DataType(
        Text = PipingDBWsLocalizationDictionary.Подогреватель,
        Category = PipingDBLocalizationDictionary.Водоснабжение,
        Visible = false
    )]
    public sealed class DbHeater : DbPressurePipingDevice
    {
        /// <summary>
        /// Sets a static, so a call on any heater changes the empty object for all heater
        /// references.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// The setter is private, so only SetEmptyObject can change this per-type static.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
