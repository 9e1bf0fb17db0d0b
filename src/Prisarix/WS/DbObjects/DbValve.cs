/*
 * Defines the database valve fixture, registered as a data type under a fixtures category. It
 * fixes the local resistance type at Variable both as the attribute default and on creation in the
 * database, and it keeps one placeholder object shared across the class.
 */
using Prisarix.Data;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.WS.DbObjects
{

    ///<summary>Класс описывающий задвижку с механическим приводом</summary>
    [DataType(Name = "Valve", Text = Клапан, Category = Устройства_ЗапорнаяАрматура)]
    public sealed class DbValve : DbMaterialFixture
    {

        #region [  Properties  ]

        [PropertyOrder(224)]
        [DataFieldPrimitive(Text = ТипСопротивления, Category = PlatformLocalizationDictionary.Гидравлика, DefaultValue = LocalResistanceType.Variable)]
        public override LocalResistanceType LocalResistanceType { get; set; }

        /// <summary>
        /// Реализация интерфейса пустого объекта
        /// </summary>
        /// <param name="emptyObject"></param>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The placeholder goes into a static property, so calling this on any instance
            // replaces it for every DbValve.
            EmptyObjRef = emptyObject;
        }


        /// <summary>
        /// Объект-загдушка
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }


        public override void OnCreateInDb()
        {
            // Creation in the database overwrites any earlier value, so new valves always start
            // with the Variable setting that the attribute declares as default.
            LocalResistanceType = LocalResistanceType.Variable;
        }
        #endregion


    }

}
