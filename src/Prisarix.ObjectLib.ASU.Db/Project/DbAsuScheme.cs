using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Studio;
using System.Xaml;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Представляет запись принадлежности части АСУ к листу графической схемы.
/// </summary>
[DataType(
	Name = "AsuScheme",
	Text = AsuDbLocalizationDictionary.Схемы,
	Visible = false,
	Application = new [] { ApplicationTypeEnum.Db })]
public sealed class DbAsuScheme : IDbIdProvider
{
	/// <summary>
	/// Возвращает или задаёт локальный Id листа графического объекта.
	/// </summary>
	[DataFieldPrimitive(Name = "PaperId", Text = AsuDbLocalizationDictionary.Лист, Main = true)]
	public int PaperId { get; set; }

	/// <summary>
	/// Возвращает или задаёт вид части АСУ.
	/// </summary>
	[DataFieldPrimitive(Name = "PartKind", Text = AsuDbLocalizationDictionary.ВидЧасти, DefaultValue = SchemePartKind.SystemElement)]
	public SchemePartKind PartKind { get; set; }

	/// <summary>
	/// Возвращает или задаёт локальный Id части АСУ.
	/// </summary>
	/// <remarks>
	/// Значение интерпретируется по <see cref="PartKind"/>.
	/// </remarks>
	[DataFieldPrimitive(Name = "PartId", Text = AsuDbLocalizationDictionary.Часть)]
	public int PartId { get; set; }

	/// <summary>
	/// Возвращает или задаёт локальный Id строки в базе.
	/// </summary>
	public int DbId { get; set; }
}
