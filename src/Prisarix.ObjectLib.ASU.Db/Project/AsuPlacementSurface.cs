using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
///   Поверхность шкафа, на которой находится размещение.
/// </summary>
[Enum(AsuPlacementSurface.Plate, AsuDbLocalizationDictionary.МонтажнаяПанель,
	AsuPlacementSurface.Door, AsuDbLocalizationDictionary.Дверь,
	AsuPlacementSurface.Rack, AsuDbLocalizationDictionary.Стойка19)]
public enum AsuPlacementSurface
{

	/// <summary>
	///   Монтажная панель
	/// </summary>
	Plate,
	/// <summary>
	///   Дверь
	/// </summary>
	Door,

	/// <summary>
	/// Стойка 19-дюймовая
	/// </summary>
	Rack
}
