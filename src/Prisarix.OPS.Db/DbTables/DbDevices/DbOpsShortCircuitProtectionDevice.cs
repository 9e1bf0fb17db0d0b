/*
 * Describes a short-circuit protection device item, excluded from the OPStation application. It
 * has a used-address count, a static empty-object reference and a fixed one-image list.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Db.DbTables.DbDevices
{
    [ItemSerializable]
    [DataType(Name = "OpsShortCircuitProtectionDevice", Text = (int)ObjectLibOpsLocalizationDictionary.DevShortCircuitProtection,
            Category = (int)ObjectLibOpsLocalizationDictionary.DatabaseObject,
            ExceptApplication = new[] {ApplicationTypeEnum.OPStation})]
    public sealed class DbOpsShortCircuitProtectionDevice : DbOpsCurrentDevice, IShellable, IMultipleAddressDevice
    {
        
        // Defaults to 0 here, unlike similar devices that default to 1; a negative value still
        // becomes 1, so -2 stores 1 and 0 stays 0.
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.UsedAddressCount, Name = nameof(DbOpsShortCircuitProtectionDevice.UsedAddressCount),
            Category = (int)PlatformLocalizationDictionary.Operational, DefaultValue = 0)]
        public int UsedAddressCount
        {
            get => _usedAddressCount;
            set => _usedAddressCount = value < 0 ? 1 : value;
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // EmptyObjRef is static, so every instance shares it and the last call wins.
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set;}
        // Backing field starts at 0, matching the DefaultValue above.
        private int _usedAddressCount;
        public override IEnumerable<Enum> Images
        {
            get
            {
                // A new one-element list is built on each read, so callers can't alter a shared
                // list.
                return new List<Enum> {OpsImages.OpsImages.NormallyClosedButton};
            }
        }
    }
}
