using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
///   Нумерация юнитов 19-дюймовой стойки
/// </summary>
[Enum(AsuUnitNumbering.TopDown, AsuDbLocalizationDictionary.СверхуВниз,
	AsuUnitNumbering.BottomUp, AsuDbLocalizationDictionary.СнизуВверх)]
public enum AsuUnitNumbering
{

	/// <summary>
	///   Сверху вниз
	/// </summary>
	TopDown,
	/// <summary>
	///   Снизу вверх
	/// </summary>
	BottomUp
}
