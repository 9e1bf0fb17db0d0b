/*
 * Describes a device that draws current. It adds duty and fire current, a supply voltage range, a
 * train-supply flag and battery settings to the base device, and it implements
 * IDbOpsCurrentDevice. All members are attribute-described auto-properties except BatteryCount,
 * which clamps to at least 1 and is shown only when its dynamic filter allows.
 */
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Db.DbTables.BaseItems
{
	public class DbOpsCurrentDevice : DbOpsDevice, IDbOpsCurrentDevice
	{
		[PropertyOrder(301)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.DutyCurrent,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters)]
		public double DutyCurrent { get; set; }

		[PropertyOrder(302)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.FireCurrent,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters)]
		public double FireCurrent { get; set; }

		[PropertyOrder(300)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.VoltageRangeUpper,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters,
			DefaultValue = 30)]
		public double VoltageRangeUpper { get; set; }

		[PropertyOrder(301)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.VoltageRangeLower,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters,
			DefaultValue = 9)]
		public double VoltageRangeLower { get; set; }

		/// <summary>
		/// The initializer true agrees with DefaultValue = true. The property is virtual, so a
		/// derived type may change how it is read or stored.
		/// </summary>
		[PropertyOrder(305)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.TrainSupply,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters,
			DefaultValue = true)]
		public virtual bool TrainSupply { get; set; } = true;

		[PropertyOrder(306)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.IsBatterySupply,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters,
			DefaultValue = false)]
		public bool IsBatterySupply { get; set; }

		[PropertyOrder(307)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsShowDeviceBatteryCount))]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.BatteryCount,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters)]
		public int BatteryCount
		{
			get => _batteryCount;
			// Any value below 1 is stored as 1, so 0 becomes 1 and 4 stays 4.
			set => _batteryCount = value < 1 ? 1 : value;
		}

		/// <summary>
		/// Starts at 1, so the getter never returns less than 1, even before the first set.
		/// </summary>
		private int _batteryCount = 1;
	}
}
