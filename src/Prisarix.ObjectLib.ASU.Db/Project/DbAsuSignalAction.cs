using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS;
using Prisarix.Studio;
using System.Xaml;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Представляет строку таблицы функциональных признаков комплекса автоматизации.
/// </summary>
[DataType(
	Name = "AsuSignalAction",
	Text = AsuDbLocalizationDictionary.ФункциональныеПризнаки,
	Visible = false,
	Application = new [] { ApplicationTypeEnum.Db })]
public sealed class DbAsuSignalAction : IDbIdProvider, ICatalogReference, ISpecificationRow
{
	// The three string fields start empty, so their getters never return null. The Installation
	// property, unlike the one on DbAsuNodeInstance, is stored on this row itself. Its initializer
	// matches the attribute's DefaultValue of InField.
	private string _actionType = string.Empty;
	private string _designation = string.Empty;
	private string _catalogTable = string.Empty;

	/// <summary>
	/// Возвращает или задаёт ссылку на комплекс автоматизации.
	/// </summary>
	[DataFieldParent(Name = "Node", Text = AsuDbLocalizationDictionary.Комплекс)]
	public DbAsuNodeInstance? Node { get; set; }

	/// <summary>
	/// Возвращает или задаёт номер прибора в составе комплекса автоматизации.
	/// </summary>
	[DataFieldPrimitive(Name = "UnitId", Text = AsuDbLocalizationDictionary.НомерПозицииВКомплексе, Main = true)]
	public int UnitId { get; set; }

	/// <summary>
	/// Возвращает или задаёт номер подключения в приборе.
	/// </summary>
	[DataFieldPrimitive(Name = "TrainId", Text = AsuDbLocalizationDictionary.НомерПодключенияВПриборе)]
	public int TrainId { get; set; }

	/// <summary>
	/// Возвращает или задаёт порядковый номер признака в таблице.
	/// </summary>
	[DataFieldPrimitive(Name = "SortOrder", Text = AsuDbLocalizationDictionary.Порядок)]
	public int SortOrder { get; set; }

	/// <summary>
	/// Возвращает или задаёт тип функционального признака.
	/// </summary>
	[DataFieldPrimitive(Name = "ActionType", Text = AsuDbLocalizationDictionary.ТипПризнака)]
	public string ActionType
	{
		get => _actionType;
		set
		{
			// Null is rejected. Any other string, including an empty one, is stored without
			// checking it against a list of allowed types.
			Guard.ThrowIf.Argument.IsNull(value);

			_actionType = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт обозначение признака.
	/// </summary>
	[DataFieldPrimitive(Name = "Designation", Text = AsuDbLocalizationDictionary.ОбозначениеПризнака)]
	public string Designation
	{
		get => _designation;
		set
		{
			// Null is rejected here. The designation is kept separately from the catalog record,
			// so changing CatalogId does not update it.
			Guard.ThrowIf.Argument.IsNull(value);

			_designation = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт таблицу каталога, из которой выбрано обозначение.
	/// </summary>
	[DataFieldPrimitive(Name = "CatalogTable", Text = AsuDbLocalizationDictionary.ТаблицаКаталога)]
	public string CatalogTable
	{
		get => _catalogTable;
		set
		{
			// Null is rejected here. CatalogObject is not persisted, so after a reload only
			// CatalogTable and CatalogId identify the record.
			Guard.ThrowIf.Argument.IsNull(value);

			_catalogTable = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт ПКИ записи каталога, из которой взято обозначение признака.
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
	/// Возвращает или задаёт способ установки устройства.
	/// </summary>
	[DataFieldPrimitive(Name = "Installation", Text = AsuDbLocalizationDictionary.УстановкаУстройства, DefaultValue = AsuDeviceInstallation.InField)]
	public AsuDeviceInstallation Installation { get; set; } = AsuDeviceInstallation.InField;

	/// <summary>
	/// Возвращает или задаёт флаг исключения устройства из спецификации.
	/// </summary>
	[DataFieldPrimitive(Name = "ExcludedFromSpecification", Text = AsuDbLocalizationDictionary.НеВыводитьВСпецификацию)]
	public bool ExcludedFromSpecification { get; set; }

	/// <summary>
	/// Возвращает или задаёт локальный Id строки в базе.
	/// </summary>
	public int DbId { get; set; }
}
