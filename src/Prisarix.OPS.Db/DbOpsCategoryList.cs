/*
 * Re-exposes seven ObjectLibOpsLocalizationDictionary values as const fields of one static class.
 * Because they are constants, they can be used wherever C# requires a constant expression, such as
 * attribute arguments. Each one equals the dictionary value of the same name.
 */
using Prisarix.OPS.Localization;

namespace Prisarix.OPS.Db
{
	public static class DbOpsCategoryList
	{
		public const ObjectLibOpsLocalizationDictionary OpsCommonDevice = ObjectLibOpsLocalizationDictionary.OpsCommonDevice;
		public const ObjectLibOpsLocalizationDictionary OpsGuardAlarm = ObjectLibOpsLocalizationDictionary.OpsGuardAlarm;
		public const ObjectLibOpsLocalizationDictionary OpsFireAlarm = ObjectLibOpsLocalizationDictionary.OpsFireAlarm;
		public const ObjectLibOpsLocalizationDictionary OpsSoundAlarm = ObjectLibOpsLocalizationDictionary.OpsSoundAlarm;
		public const ObjectLibOpsLocalizationDictionary OpsVideoDevice = ObjectLibOpsLocalizationDictionary.OpsVideoDevice;
		public const ObjectLibOpsLocalizationDictionary OpsControlDevice = ObjectLibOpsLocalizationDictionary.OpsControlDevice;
		public const ObjectLibOpsLocalizationDictionary OpsPowerSupply = ObjectLibOpsLocalizationDictionary.OpsPowerSupply;
	}
}
