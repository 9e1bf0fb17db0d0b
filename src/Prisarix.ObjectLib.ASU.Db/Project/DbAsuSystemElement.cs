using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Studio;
using System.Xaml;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Представляет элемент дерева системы автоматизации.
/// </summary>
[DataType(
	Name = "AsuSystemElement",
	Text = AsuDbLocalizationDictionary.ЭлементыСистемы,
	Visible = false,
	Application = new [] { ApplicationTypeEnum.Db })]
public sealed class DbAsuSystemElement : IDbIdProvider
{
	/// <summary>
	/// Возвращает значение идентификатора родительской записи для корневых записей таблицы элементов системы.
	/// </summary>
	public const int RootParentId = 0;
	// Code and Title start as empty strings, so a new element never returns null for them. A new
	// element also has ParentElementId 0, which equals RootParentId, so it counts as a root until
	// it is given a parent.
	private string _code = string.Empty;
	private string _title = string.Empty;

	/// <summary>
	/// Возвращает или задаёт вид элемента.
	/// </summary>
	[DataFieldPrimitive(Name = "Kind", Text = AsuDbLocalizationDictionary.ВидЭлемента, DefaultValue = SystemElementKind.System)]
	public SystemElementKind Kind { get; set; }

	/// <summary>
	/// Возвращает или задаёт код элемента.
	/// </summary>
	[DataFieldPrimitive(Name = "Code", Text = AsuDbLocalizationDictionary.Код, Main = true)]
	public string Code
	{
		get => _code;
		set
		{
			// Null is rejected. Code is the main field, but this setter does not check that it is
			// unique among sibling elements.
			Guard.ThrowIf.Argument.IsNull(value);

			_code = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт наименование элемента.
	/// </summary>
	[DataFieldPrimitive(Name = "Title", Text = AsuDbLocalizationDictionary.Наименование)]
	public string Title
	{
		get => _title;
		set
		{
			// Null is rejected here, and an empty title is accepted.
			Guard.ThrowIf.Argument.IsNull(value);

			_title = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт локальный Id родительской записи. 0 означает корневой элемент.
	/// </summary>
	[DataFieldPrimitive(Name = "ParentElementId", Text = AsuDbLocalizationDictionary.РодительскийЭлемент)]
	public int ParentElementId { get; set; }

	/// <summary>
	/// Возвращает или задаёт порядковый номер элемента внутри родительского элемента.
	/// </summary>
	[DataFieldPrimitive(Name = "SortOrder", Text = AsuDbLocalizationDictionary.Порядок)]
	public int SortOrder { get; set; }

	/// <summary>
	/// Возвращает или задаёт координату X графического объекта.
	/// </summary>
	[DataFieldPrimitive(Name = "OriginX", Text = AsuDbLocalizationDictionary.КоординатаX)]
	public double OriginX { get; set; }

	/// <summary>
	/// Возвращает или задаёт координату Y графического объекта.
	/// </summary>
	[DataFieldPrimitive(Name = "OriginY", Text = AsuDbLocalizationDictionary.КоординатаY)]
	public double OriginY { get; set; }

	/// <summary>
	/// Возвращает или задаёт поворот графического объекта.
	/// </summary>
	[DataFieldPrimitive(Name = "OriginRotation", Text = AsuDbLocalizationDictionary.Поворот)]
	public double OriginRotation { get; set; }

	/// <summary>
	/// Возвращает или задаёт локальный Id строки в базе.
	/// </summary>
	public int DbId { get; set; }
}
