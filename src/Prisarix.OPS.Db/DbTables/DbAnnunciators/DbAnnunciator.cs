/*
 * Describes an annunciator item with a device type, an isolation flag, an address type and a
 * used-address count. It also supplies a converter that moves the legacy SystemTypeOld value onto
 * a DeviceType reference, and a tree filter class for the item. For each annunciator that still
 * has a legacy system type, the converter looks up matching device types, takes the first, clears
 * the legacy value and saves the object.
 */
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using System.Linq;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Db.DbTables.DbAnnunciators
{
    [ItemSerializable]
    public class DbOpsAnnunciator : DbOpsCurrentDevice, IAddressDevice, IMultipleAddressDevice, IDeviceType
    {
        /// <summary>
        /// Starts at 1 to match the DefaultValue of UsedAddressCount, so a new object and a
        /// defaulted field agree.
        /// </summary>
        private int _usedAddressCount = 1;

        [PropertyOrder(199)]
        [DataFieldParent(Name = nameof(DeviceType), Text = (int)PlatformLocalizationDictionary.Type,
            Category = (int)PlatformLocalizationDictionary.Operational)]
        public virtual DbOpsDeviceType DeviceType { get; set; }

        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.AnnunciatorHasKz, Category = (int)PlatformLocalizationDictionary.Operational)]
        public bool HasKzIsolationDevice { get; set; }

        [PropertyOrder(208)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.DevAnnunciatorAddressType,
            Category = (int)PlatformLocalizationDictionary.Operational, DefaultValue = OpsAddressAnnunciatorTypeEnum.NOT_ADDRESS)]
        public virtual OpsAddressAnnunciatorTypeEnum AddressType { get; set; }

        #region Реализация IAddressDevice, IMultipleAddressDevice

        [PropertyOrder(209)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.UsedAddressCount, Name = nameof(DbOpsAnnunciator.UsedAddressCount),
            Category = (int)PlatformLocalizationDictionary.Operational, DefaultValue = 1)]
        public int UsedAddressCount
        {
            get => _usedAddressCount;
            // Only negative input is coerced, and it becomes 1, not 0: setting -5 stores 1, while
            // 0 is stored as 0.
            set => _usedAddressCount = value < 0 ? 1 : value;
        }

        #endregion
    }

    public sealed class DbOpsAnnunciatorConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            foreach (var dataObject in dataTypedSource.DataObjects)
            {
                // Skips objects that are not annunciators and annunciators whose legacy type is
                // already NO, which is how items converted earlier are passed over.
                if (!(((IItemObject)dataObject).Object is DbOpsAnnunciator annunciator) || annunciator.SystemTypeOld == OpsSystemType.NO)
                {
                    continue;
                }

                var deviceType = DbOpsDeviceType.GetTrainTypes(annunciator.SystemTypeOld, dataTypedSource.DataSource);
                // When no device type matches, DeviceType keeps its current value, yet the legacy
                // type below is still cleared.
                if (deviceType.Count != 0)
                {
                    annunciator.DeviceType = deviceType.First();
                }

                // Resetting to NO before saving marks the item as migrated, so a later run of
                // Convert leaves it alone.
                annunciator.SystemTypeOld = OpsSystemType.NO;
                dataObject.SaveObject(annunciator);
            }
        }

        public int PriorityLevel => 1;
    }

    [ShowControlFilter]
    public sealed class DbOpsAnnunciatorShowTreeControlFilter : ShowTreeControlFilter
    {
        public DbOpsAnnunciatorShowTreeControlFilter() : base(typeof(DbOpsAnnunciator)) { }
    }

}
