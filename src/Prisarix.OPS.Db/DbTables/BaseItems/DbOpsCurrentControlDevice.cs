/*
 * Extends the base device with electrical parameters for a control device: two pairs of voltage
 * limits, the annunciators' supply duty current and its maximum duty and fire currents, the K12
 * and K24 coefficients, and battery supply settings. Each property carries a PropertyOrder for
 * placement and a DataFieldPrimitive giving its localized label, its category and sometimes a
 * default. Most properties are plain auto-properties. K12 and K24 silently ignore values that are
 * not positive, BatteryCount is clamped to at least 1, and a dynamic property filter decides
 * whether BatteryCount is shown.
 */
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Db.DbTables.BaseItems
{
	public class DbOpsCurrentControlDevice : DbOpsDevice
	{
		/// <summary>
		/// These backing fields start at 1, which matches the DefaultValue of K12 and K24 and the
		/// minimum BatteryCount allows, so a new object holds valid values before anything is
		/// assigned.
		/// </summary>
		private double _k12 = 1;
		private double _k24 = 1;
		private int _batteryCount = 1;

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

		[PropertyOrder(302)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.Voltage200RangeUpper,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters,
			DefaultValue = 240)]
		public double Voltage200RangeUpper { get; set; }

		[PropertyOrder(303)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.Voltage220RangeLower,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters,
			DefaultValue = 210)]
		public double Voltage220RangeLower { get; set; }

		/// <summary>
		/// This property is described twice, by DataFieldPrimitive and by Property, with the same
		/// Text, Description and Category keys in both.
		/// </summary>
		[PropertyOrder(305)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.SupplyDutyCurrentOfAnnunciator,
			Description = ObjectLibOpsLocalizationDictionary.SupplyDutyCurrentOfAnnunciator,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters)]
		[Property(
			Text = ObjectLibOpsLocalizationDictionary.SupplyDutyCurrentOfAnnunciator,
			Description = ObjectLibOpsLocalizationDictionary.SupplyDutyCurrentOfAnnunciator,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters)]
		public double SupplyDutyCurrentOfAnnunciator { get; set; }

		[PropertyOrder(306)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.MaxDutyCurrentOfAnnunciator,
			Description = ObjectLibOpsLocalizationDictionary.MaxDutyCurrentOfAnnunciatorDescription,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters)]
		public double MaxDutyCurrentOfAnnunciator { get; set; }

		[PropertyOrder(307)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.MaxFireCurrentOfAnnunciator,
			Description = ObjectLibOpsLocalizationDictionary.MaxFireCurrentOfAnnunciatorDescription,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters)]
		public double MaxFireCurrentOfAnnunciator { get; set; }

		[PropertyOrder(309)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.K12,
			Description = ObjectLibOpsLocalizationDictionary.K12Description,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters,
			DefaultValue = 1)]
		public double K12
		{
			get => _k12;
			set
			{
				// Zero or negative input is dropped without an error and the previous value stays.
				// For example, setting K12 to -2 on a new object leaves it at 1.
				if(value <= 0)
				{
					return;
				}

				_k12 = value;
			}
		}

		[PropertyOrder(310)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.K24,
			Description = ObjectLibOpsLocalizationDictionary.K24Description,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters,
			DefaultValue = 1)]
		public double K24
		{
			get => _k24;
			set
			{
				// Same rule as K12: only a value greater than 0 replaces the stored coefficient.
				if(value <= 0)
				{
					return;
				}

				_k24 = value;
			}
		}

		[PropertyOrder(311)]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.IsBatterySupply,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters,
			DefaultValue = false)]
		public bool IsBatterySupply { get; set; }

		[PropertyOrder(312)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsShowCurrentControlDeviceBatteryCount))]
		[DataFieldPrimitive(
			Text = ObjectLibOpsLocalizationDictionary.BatteryCount,
			Category = ObjectLibOpsLocalizationDictionary.ElectricalParameters)]
		public int BatteryCount
		{
			get => _batteryCount;
			// Values below 1 become 1. For example, 0 or -5 store 1, while 3 stores 3.
			set => _batteryCount = value < 1 ? 1 : value;
		}
	}
}
