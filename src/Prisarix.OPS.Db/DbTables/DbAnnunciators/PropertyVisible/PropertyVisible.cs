/*
 * Groups visibility filters for annunciator and sensor properties as nested sealed
 * IFilterPropertyProvider classes. Each one receives a device interface in its constructor, passes
 * it to a Guard null check and keeps it. Visible compares one enum property of that device with
 * one or two fixed values. Visible is evaluated on every read, so it follows any later change to
 * the device's type. No filter caches a result, and none changes the device.
 */
using Prisarix.Common.Guard;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.Interfaces;

namespace Prisarix.OPS.Db.DbTables.DbAnnunciators.PropertyVisible
{
	public class PropertyVisible
	{
		public sealed class AddressTypeIsAddressAnalogous : IFilterPropertyProvider
		{
			private readonly IDbOpsFirePointSensor _sensor;

			public AddressTypeIsAddressAnalogous(IDbOpsFirePointSensor sensor)
			{
				Guard.ThrowIf.Argument.IsNull(sensor, nameof(sensor));
				_sensor = sensor;
			}

			/// <summary>
			/// Shown only when the sensor's address type is ADDRESS_ANALOGOUS.
			/// </summary>
			public bool Visible => _sensor.AddressType == Enums.OpsAddressAnnunciatorTypeEnum.ADDRESS_ANALOGOUS;
		}

		public sealed class AnnunciatorTypeIsOptoelectronicActiveTwoBlockOrRadioTwoBlock : IFilterPropertyProvider
		{
			private readonly IDbOpsGuardAnnunciator _annunciator;

			public AnnunciatorTypeIsOptoelectronicActiveTwoBlockOrRadioTwoBlock(IDbOpsGuardAnnunciator annunciator)
			{
				Guard.ThrowIf.Argument.IsNull(annunciator, nameof(annunciator));
				_annunciator = annunciator;
			}

			/// <summary>
			/// True for either of the two listed annunciator types. Any other value, including
			/// Other, hides the property.
			/// </summary>
			public bool Visible => _annunciator.AnnunciatorType == Enums.OpsGuardAnnunciatorEnum.OptoelectronicActiveTwoBlock ||
								   _annunciator.AnnunciatorType == Enums.OpsGuardAnnunciatorEnum.RadioTwoBlock;
		}

		public sealed class AnnunciatorTypeIsOther : IFilterPropertyProvider
		{
			private readonly IDbOpsGuardAnnunciator _annunciator;

			public AnnunciatorTypeIsOther(IDbOpsGuardAnnunciator annunciator)
			{
				Guard.ThrowIf.Argument.IsNull(annunciator, nameof(annunciator));
				_annunciator = annunciator;
			}

			/// <summary>
			/// True only for the annunciator type Other.
			/// </summary>
			public bool Visible => _annunciator.AnnunciatorType == Enums.OpsGuardAnnunciatorEnum.Other;
		}

		public sealed class FirePointSensorIsTypeOther : IFilterPropertyProvider
		{
			private readonly IDbOpsFirePointSensor _sensor;

			public FirePointSensorIsTypeOther(IDbOpsFirePointSensor sensor)
			{
				Guard.ThrowIf.Argument.IsNull(sensor, nameof(sensor));
				_sensor = sensor;
			}

			/// <summary>
			/// True only when the point sensor's type is Other.
			/// </summary>
			public bool Visible => _sensor.FirePointSensorType == Enums.OpsFirePointSensorTypeEnum.Other;
		}

		public sealed class FirePointSensorTypeIsRemoteStartDevice : IFilterPropertyProvider
		{
			private readonly IDbOpsFirePointSensor _sensor;

			public FirePointSensorTypeIsRemoteStartDevice(IDbOpsFirePointSensor sensor)
			{
				Guard.ThrowIf.Argument.IsNull(sensor, nameof(sensor));
				_sensor = sensor;
			}

			/// <summary>
			/// Compares the point sensor's type with DistanceStartButton. Any other type gives
			/// false.
			/// </summary>
			public bool Visible => _sensor.FirePointSensorType == Enums.OpsFirePointSensorTypeEnum.DistanceStartButton;
		}

		public sealed class FireSensorTypeIsOther : IFilterPropertyProvider
		{
			private readonly IDbOpsFireLinearSensor _sensor;

			public FireSensorTypeIsOther(IDbOpsFireLinearSensor sensor)
			{
				Guard.ThrowIf.Argument.IsNull(sensor, nameof(sensor));
				_sensor = sensor;
			}

			/// <summary>
			/// Reads FireSensorType from the linear sensor and returns true only when it is Other.
			/// </summary>
			public bool Visible => _sensor.FireSensorType == Enums.OpsFireLinearSensorTypeEnum.Other;
		}
	}
}
