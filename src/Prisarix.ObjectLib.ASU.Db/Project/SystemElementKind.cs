using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
///   Виды объектов, показываемых на древовидной мнемосхеме.
/// </summary>
[Enum(SystemElementKind.System, AsuDbLocalizationDictionary.Система,
	SystemElementKind.Territorial, AsuDbLocalizationDictionary.ТерриториальныйБлок,
	SystemElementKind.Functional, AsuDbLocalizationDictionary.ФункциональнаяПодсистема)]
public enum SystemElementKind
{

	/// <summary>
	///   Система
	/// </summary>
	System,

	/// <summary>
	///   Территориальный блок
	/// </summary>
	Territorial,

	/// <summary>
	///   Функциональная подсистема
	/// </summary>
	Functional
}
