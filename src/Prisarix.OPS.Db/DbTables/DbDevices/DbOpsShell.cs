/*
 * Defines the cabinet device record, which the data layer registers under the name "OpsShell". Its
 * DbDwgSchemaList override returns the base list unchanged.
 */
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;


namespace Prisarix.OPS.Db.DbTables.DbDevices
{
    /// <summary>
    /// Шкаф.
    /// </summary>
    [ItemSerializable]
    [DataType(Name = "OpsShell", Text = WireCommonLocalizationDictionary.ШкафКоммутационный, Category = PlatformLocalizationDictionary.ОбъектыСистемы)]
    public sealed class DbOpsShell : DbOpsDevice
    {
        /// <summary>
        /// Stores the object in a static property, so all cabinet instances share the last object
        /// passed here.
        /// </summary>
        public override void SetEmptyObject(Data.IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        public static Data.IDbObject EmptyObjRef { get; private set; }

        public override List<DbDwgFiles> DbDwgSchemaList => base.DbDwgSchemaList;
    }
}
