using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
///   Вид размещения устройства в шкафу АСУ.
/// </summary>
[Enum(AsuPlacementKind.Device, AsuDbLocalizationDictionary.УстройствоШкафа,
	AsuPlacementKind.Rail, AsuDbLocalizationDictionary.Рейка,
	AsuPlacementKind.Duct, AsuDbLocalizationDictionary.Короб)]
public enum AsuPlacementKind
{

	/// <summary>
	///   Устройство.
	/// </summary>
	Device,

	/// <summary>
	///   Рейка
	/// </summary>
	Rail,

	/// <summary>
	///   Кабельный короб.
	/// </summary>
	Duct
}
