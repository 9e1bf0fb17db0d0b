using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.OPS;
using Prisarix.Studio;
using System.Xaml;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Представляет строку таблицы закладных деталей и креплений комплекса автоматизации.
/// </summary>
[DataType(
	Name = "AsuNodePart",
	Text = AsuDbLocalizationDictionary.ЗакладныеИКрепления,
	Visible = false,
	Application = new [] { ApplicationTypeEnum.Db })]
public sealed class DbAsuNodePart : IDbIdProvider, ICatalogReference
{
	// The field starts as an empty string, so CatalogTable never returns null before it is
	// assigned. CatalogObject is not persisted and can be null, even when CatalogTable and
	// CatalogId are filled.
	private string _catalogTable = string.Empty;

	/// <summary>
	/// Возвращает или задаёт ссылку на комплекс автоматизации.
	/// </summary>
	[DataFieldParent(Name = "Node", Text = AsuDbLocalizationDictionary.Комплекс)]
	public DbAsuNodeInstance? Node { get; set; }

	/// <summary>
	/// Возвращает или задаёт вид детали.
	/// </summary>
	[DataFieldPrimitive(Name = "Kind", Text = AsuDbLocalizationDictionary.ВидДетали, Main = true)]
	public FieldDevicePartKind Kind { get; set; }

	/// <summary>
	/// Возвращает или задаёт таблицу каталога, из которой выбрана запись.
	/// </summary>
	[DataFieldPrimitive(Name = "CatalogTable", Text = AsuDbLocalizationDictionary.ТаблицаКаталога)]
	public string CatalogTable
	{
		get => _catalogTable;
		set
		{
			// Null is rejected here, and empty strings are accepted. The table name and CatalogId
			// are set independently, and nothing here checks that they agree.
			Guard.ThrowIf.Argument.IsNull(value);

			_catalogTable = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт ПКИ записи каталога, которая была выбрана.
	/// </summary>
	[DataFieldPrimitive(Name = "CatalogId", Text = AsuDbLocalizationDictionary.ЗаписьКаталога)]
	public int CatalogId { get; set; }

	/// <summary>
	/// Возвращает или задаёт полную запись каталога.
	/// </summary>
	/// <remarks>
	/// Запись не сохраняется в базу.
	/// </remarks>
	public IDbObject? CatalogObject { get; set; }

	/// <summary>
	/// Возвращает или задаёт локальный Id строки в базе.
	/// </summary>
	public int DbId { get; set; }
}
