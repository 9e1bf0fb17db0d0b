using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
///   Виды подключённых к схемам объектов - пока единственный.
/// </summary>
[Enum(SchemePartKind.SystemElement, AsuDbLocalizationDictionary.ЭлементСистемы)]
public enum SchemePartKind
{

	/// <summary>
	///   Элемент продуктовой схемы
	/// </summary>
	SystemElement
}
