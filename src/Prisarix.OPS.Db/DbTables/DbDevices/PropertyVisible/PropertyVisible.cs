/*
 * Groups IFilterPropertyProvider classes that decide whether a property is shown. Each class takes
 * the object through its constructor, checks it with Guard before storing it, and computes Visible
 * from the object's current state on every read. Visibility therefore follows later changes to the
 * controlling property without rebuilding the provider. DynamicPropertyFilter attributes name
 * these types, as DbOpsSystemControlAccessDevice does with DbScaTypeIsOther and DeviceHasPoe.
 */
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.Studio;

namespace Prisarix.OPS.Db.DbTables.DbDevices.PropertyVisible
{
    /// <summary>
    /// Acts only as a container for the nested providers; it has no members of its own.
    /// </summary>
    public class PropertyVisible
    {
        public sealed class DeviceTypeIsNotBox : IFilterPropertyProvider
        {
            private readonly IDbOpsReservePowerSupply _powerSupply;

            public DeviceTypeIsNotBox(IDbOpsReservePowerSupply powerSupply)
            {
                // Each provider checks its argument before storing it, so Visible always
                // dereferences the field from this constructor.
                Guard.ThrowIf.Argument.IsNull(powerSupply, nameof(powerSupply));
                _powerSupply = powerSupply;
            }
            /// <summary>
            /// True for every reserve power supply type except Box.
            /// </summary>
            public bool Visible => _powerSupply.DeviceType != DbOpsReservePowerSupplyType.Box;
        }

        public sealed class DbControlAndOperationDeviceTypeIsOther : IFilterPropertyProvider
        {
            private readonly IDbOpsControlAndOperationDevice _device;
            public DbControlAndOperationDeviceTypeIsOther(IDbOpsControlAndOperationDevice device)
            {
                Guard.ThrowIf.Argument.IsNull(device, nameof(device));
                _device = device;
            }
            /// <summary>
            /// True only for the OTHER control-and-operation type, which suits fields that hold a
            /// custom description.
            /// </summary>
            public bool Visible => _device.DbControlAndOperationDeviceType == OpsControlAndOperationDeviceTypeEnum.OTHER;
        }

        public sealed class NotifierTypeIsSoundOrVoiceOrCombined : IFilterPropertyProvider
        {
            private readonly IDbOpsNotifier _notifier;

            public NotifierTypeIsSoundOrVoiceOrCombined(IDbOpsNotifier notifier)
            {
                Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
                _notifier = notifier;
            }
            /// <summary>
            /// True for Sound, Voice or Combined notifiers; every other notifier type hides the
            /// property.
            /// </summary>
            public bool Visible => _notifier.NotifierType == OpsNotifierTypeEnum.Sound ||
                                   _notifier.NotifierType == OpsNotifierTypeEnum.Voice ||
                                   _notifier.NotifierType == OpsNotifierTypeEnum.Combined;
        }

        public sealed class NotifierTypeIsSoundOrCombined : IFilterPropertyProvider
        {
            private readonly IDbOpsNotifier _notifier;

            public NotifierTypeIsSoundOrCombined(IDbOpsNotifier notifier)
            {
                Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
                _notifier = notifier;
            }
            /// <summary>
            /// Narrower than the previous provider: Voice alone is excluded, so only Sound and
            /// Combined show the property.
            /// </summary>
            public bool Visible => _notifier.NotifierType == OpsNotifierTypeEnum.Sound ||
                                   _notifier.NotifierType == OpsNotifierTypeEnum.Combined;
        }

        public sealed class NotifierTypeIsVoice : IFilterPropertyProvider
        {
            private readonly IDbOpsNotifier _notifier;

            public NotifierTypeIsVoice(IDbOpsNotifier notifier)
            {
                Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
                _notifier = notifier;
            }
            /// <summary>
            /// True only for Voice; Combined notifiers are not included here.
            /// </summary>
            public bool Visible => _notifier.NotifierType == OpsNotifierTypeEnum.Voice;
        }

        public sealed class NotifierTypeIsOther : IFilterPropertyProvider
        {
            private readonly IDbOpsNotifier _notifier;

            public NotifierTypeIsOther(IDbOpsNotifier notifier)
            {
                Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
                _notifier = notifier;
            }
            /// <summary>
            /// True only for the Other notifier type.
            /// </summary>
            public bool Visible => _notifier.NotifierType == OpsNotifierTypeEnum.Other;
        }

        public sealed class ExecDevTypeIsOther : IFilterPropertyProvider
        {
            private readonly IDbOpsExecutiveDevice _device;

            public ExecDevTypeIsOther(IDbOpsExecutiveDevice device)
            {
                Guard.ThrowIf.Argument.IsNull(device, nameof(device));
                _device = device;
            }
            /// <summary>
            /// True only when the executive device type is OTHER.
            /// </summary>
            public bool Visible => _device.ExecDevType == OpsExecutiveDeviceTypeEnum.OTHER;
        }

        public sealed class ExecDevTypeCanBePassive : IFilterPropertyProvider
        {
            private readonly IDbOpsExecutiveDevice _device;

            public ExecDevTypeCanBePassive(IDbOpsExecutiveDevice device)
            {
                Guard.ThrowIf.Argument.IsNull(device, nameof(device));
                _device = device;
            }
            /// <summary>
            /// Passes CanBePassive through, so the device itself decides visibility.
            /// </summary>
            public bool Visible => _device.CanBePassive;
        }

        public sealed class DbControllerTypeIsTrainOfAlarm : IFilterPropertyProvider
        {
            private readonly IDbOpsController _controller;

            public DbControllerTypeIsTrainOfAlarm(IDbOpsController controller)
            {
                Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
                _controller = controller;
            }
            /// <summary>
            /// True only for the TRAIN_OF_ALARM controller type.
            /// </summary>
            public bool Visible => _controller.DbControllerType == OpsControllerTypeEnum.TRAIN_OF_ALARM;
        }

        public sealed class DbControllerTypeIsOther : IFilterPropertyProvider
        {
            private readonly IDbOpsController _controller;

            public DbControllerTypeIsOther(IDbOpsController controller)
            {
                Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
                _controller = controller;
            }
            /// <summary>
            /// True only for the OTHER controller type.
            /// </summary>
            public bool Visible => _controller.DbControllerType == OpsControllerTypeEnum.OTHER;
        }

        public sealed class DeviceHasPoe : IFilterPropertyProvider
        {
            private readonly IDbPoeSupportDevice _poeSupport;

            public DeviceHasPoe(IDbPoeSupportDevice poeSupport)
            {
                Guard.ThrowIf.Argument.IsNull(poeSupport, nameof(poeSupport));
                _poeSupport = poeSupport;
            }
            /// <summary>
            /// Mirrors IsPoE, so PoePower on the access device appears as soon as the flag is set.
            /// </summary>
            public bool Visible => _poeSupport.IsPoE;
        }

        public sealed class IsCommutatorVisible : IFilterPropertyProvider
        {
            private readonly DbOpsController _device;

            /// <summary>
            /// Unlike most providers here, this one and the next two take the concrete
            /// DbOpsController, not an interface.
            /// </summary>
            public IsCommutatorVisible(DbOpsController device)
            {
                Guard.ThrowIf.Argument.IsNull(device, nameof(device));
                _device = device;
            }

            /// <summary>
            /// True only for the COMMUTATOR controller type.
            /// </summary>
            public bool Visible => _device.DbControllerType == OpsControllerTypeEnum.COMMUTATOR;
        }

        public sealed class DeviceHasConsumerPoe : IFilterPropertyProvider
        {
            private readonly DbOpsController _poeSupport;

            public DeviceHasConsumerPoe(DbOpsController poeSupport)
            {
                Guard.ThrowIf.Argument.IsNull(poeSupport, nameof(poeSupport));
                _poeSupport = poeSupport;
            }
            /// <summary>
            /// Passes IsConsumerPoE straight through from the controller.
            /// </summary>
            public bool Visible => _poeSupport.IsConsumerPoE;
        }

        public sealed class ControlDeviceHasPoeAvailable : IFilterPropertyProvider
        {
            private readonly DbOpsController _opsController;

            public ControlDeviceHasPoeAvailable(DbOpsController opsController)
            {
                Guard.ThrowIf.Argument.IsNull(opsController, nameof(opsController));
                _opsController = opsController;
            }
            /// <summary>
            /// Passes IsPoeAvailable straight through from the controller.
            /// </summary>
            public bool Visible => _opsController.IsPoeAvailable;
        }

        public sealed class DbScaTypeIsOther : IFilterPropertyProvider
        {
            private readonly IDbOpsSystemControlAccessDevice _device;

            public DbScaTypeIsOther(IDbOpsSystemControlAccessDevice device)
            {
                Guard.ThrowIf.Argument.IsNull(device, nameof(device));
                _device = device;
            }
            /// <summary>
            /// True only when DbScaType is OTHER, which keeps DbOtherScaType hidden for the
            /// entrance, exit and button kinds.
            /// </summary>
            public bool Visible => _device.DbScaType == OpsScaTypeEnum.OTHER;
        }

        public sealed class IsShowBatteryCount : IFilterPropertyProvider
        {
            private readonly IDbOpsReservePowerSupply _powerSupply;

            public IsShowBatteryCount(IDbOpsReservePowerSupply powerSupply)
            {
                Guard.ThrowIf.Argument.IsNull(powerSupply, nameof(powerSupply));
                _powerSupply = powerSupply;
            }

            /// <summary>
            /// Passes IsShowBatteryCount straight through from the power supply.
            /// </summary>
            public bool Visible => _powerSupply.IsShowBatteryCount;
        }
    }
}
