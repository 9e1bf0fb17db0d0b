/*
 * Nested property-visibility filters each implement IFilterPropertyProvider around one device
 * passed to the constructor, which rejects null through the argument guard. Visible reads the
 * device's flag on every access rather than caching it, so the result follows changes made to the
 * device after the filter is built.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.OPS.Db.DbTables.PropertyVisible;

public class PropertyVisible
{
    public sealed class IsNotTrainSupply : IFilterPropertyProvider
    {
        public IsNotTrainSupply(IDbOpsCurrentDevice device)
        {
            Guard.ThrowIf.Argument.IsNull(
                device,
                "device"
            );

            _device = device;
        }

        /// <summary>
        /// Inverted: the filtered property shows only while TrainSupply is false.
        /// </summary>
        public bool Visible => !_device.TrainSupply;

        private readonly IDbOpsCurrentDevice _device;
    }

    public sealed class IsShowCurrentControlDeviceBatteryCount : IFilterPropertyProvider
    {
        public IsShowCurrentControlDeviceBatteryCount(DbOpsCurrentControlDevice currentControlDevice)
        {
            Guard.ThrowIf.Argument.IsNull(
                currentControlDevice,
                "currentControlDevice"
            );

            _currentControlDevice = currentControlDevice;
        }

        public bool Visible =>_currentControlDevice.IsBatterySupply;

        private readonly DbOpsCurrentControlDevice _currentControlDevice;
    }

    public sealed class IsShowDeviceBatteryCount : IFilterPropertyProvider
    {
        public IsShowDeviceBatteryCount(IDbOpsCurrentDevice currentDevice)
        {
            Guard.ThrowIf.Argument.IsNull(
                currentDevice,
                "currentDevice"
            );

            _currentDevice = currentDevice;
        }

        /// <summary>
        /// The battery count shows only for battery-supplied devices; the control-device variant
        /// applies the same rule to DbOpsCurrentControlDevice.
        /// </summary>
        public bool Visible => _currentDevice.IsBatterySupply;

        private readonly IDbOpsCurrentDevice _currentDevice;
    }
}
