/*
 * Serves as the base specification reference for water-consuming devices, which subclass it and
 * add only a typed accessor and an empty object. It carries a quantity that starts at 1, a
 * specification label, a mounting height, a settable id starting at -1 and an IsSpec flag that
 * always reads true. It reports no child specification rows.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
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

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// Базовый класс для водопотребителей
    /// </summary>
    public class DbConsumerRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
    {
        /// <summary>
        /// Кол-во объектов
        /// </summary>
        [SpecField(Text = PipingDBLocalizationDictionary.КоличествоВГнезде_на_три_четыре_)]
        public double SpecCount { get; set; } = 1;
        /// <summary>
        /// Returns a new empty list on each call and ignores the filter, so consumer devices add no
        /// nested rows.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }

        [SpecField(Text = PlatformLocalizationDictionary.ОбозначениеВСпецификации)]
        public string SmSpecLabel { get; set; }

        [SpecField(Text = PlatformLocalizationDictionary.ВысотаРасположенияОтверстия)]
        public double SmMountingHeightInMm { get; set; }

        /// <summary>
        /// The setter is empty, so IsSpec stays true even after false is assigned.
        /// </summary>
        public bool IsSpec { get => true; set { } }

        /// <summary>
        /// -1 is used until an id is assigned; GetDbId returns the value unchanged.
        /// </summary>
        public int DbId { get; set; } = -1;
        protected override int GetDbId()
        {
            return DbId;
        }
    }
}
