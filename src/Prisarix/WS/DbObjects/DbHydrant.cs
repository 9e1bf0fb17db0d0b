/*
 * Defines a hydrant as a pressure vertical pipe device that adds a fitting diameter, shown in the
 * geometry category at property order 200. Its specification reference builds on DbConsumerRef and
 * adds a typed Db accessor, which gives null for a non-hydrant object. It also adds an empty
 * object read from a DbHydrant static, which is null until SetEmptyObject assigns it.
 */
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.PipingDB.WS.Localization;
using Prisarix.WS.DbObjects;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// Гидрант
    /// </summary>
    [DbMapType(typeof(DbHydrant))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.ВодоразборныйКран,
        Category = PlatformLocalizationDictionary.Водоснабжение
    )]
    public sealed class DbHydrantRef : DbConsumerRef
    {
        /// <summary>
        /// Объект водоразборного крана
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbHydrant Db => this.DbRef as DbHydrant;

        /// <summary>
        /// Every hydrant reference returns the same shared static instance.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbHydrant.EmptyObjRef;
        }
    }

    /// <summary>
    /// Гидрант
    /// </summary>
    [DataType(
        Name = "Hydrant",
        Text = PipingDBWsLocalizationDictionary.ВодоразборныйКран,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbHydrant : DbPressureVertPipeDevice
    {
        /// <summary>
        /// Диаметр арматуры 
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(
            Text = PipingDBLocalizationDictionary.ДиаметрАрматуры,
            Category = PlatformLocalizationDictionary.Геометрия)]
        public double Diameter { get; set; }

        /// <summary>
        /// Writing to a static means one call on any hydrant sets the empty object for the whole
        /// type, and the last call wins.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// This static is separate from the other device types', and the private setter leaves
        /// SetEmptyObject as the only writer.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
