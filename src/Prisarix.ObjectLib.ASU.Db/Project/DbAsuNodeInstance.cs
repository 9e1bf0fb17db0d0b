using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS;
using Prisarix.Studio;
using System.Xaml;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Представляет строку таблицы экземпляров комплексов автоматизации.
/// </summary>
[DataType(
	Name = "AsuNodeInstance",
	Text = AsuDbLocalizationDictionary.КомплексыПроекта,
	Visible = false,
	Application = new [] { ApplicationTypeEnum.Db })]
public sealed class DbAsuNodeInstance : IDbIdProvider, ICatalogReference, IMarkedRow, ISpecificationRow
{
	// Every string field starts as an empty string, so the getters never return null, even on a
	// row that was never loaded or assigned.
	private string _instanceName = string.Empty;
	private string _catalogTable = string.Empty;
	private string _markedAs = string.Empty;
	// This stays null until OwnUnit is first read. A row whose Installation is never touched
	// allocates no composition object.
	private DbAsuNodeTemplateFieldDevice? _ownUnit;

	/// <summary>
	/// Возвращает или задаёт название экземпляра.
	/// </summary>
	[DataFieldPrimitive(Name = "InstanceName", Text = AsuDbLocalizationDictionary.Имя, Main = true)]
	public string InstanceName
	{
		get => _instanceName;
		set
		{
			// Null is rejected here, so a row cannot hold a null name. An empty string is still
			// accepted.
			Guard.ThrowIf.Argument.IsNull(value);

			_instanceName = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт ссылку на шаблон комплекса автоматизации.
	/// </summary>
	[DataFieldParent(Name = "Template", Text = AsuDbLocalizationDictionary.КомплексАвтоматизации)]
	public DbAsuNodeTemplate? Template { get; set; }

	/// <summary>
	/// Возвращает или задаёт номер марки.
	/// </summary>
	[DataFieldPrimitive(Name = "MarkNumber", Text = AsuDbLocalizationDictionary.НомерМаркировки)]
	public int MarkNumber { get; set; }

	/// <summary>
	/// Возвращает или задаёт обозначение комплекса по маске.
	/// </summary>
	[DataFieldPrimitive(Name = "MarkedAs", Text = AsuDbLocalizationDictionary.ОбозначениеПоМаске)]
	public string MarkedAs
	{
		get => _markedAs;
		set
		{
			// Null is rejected, but an empty string passes and is stored as is.
			Guard.ThrowIf.Argument.IsNull(value);

			_markedAs = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт ссылку на элемент системы.
	/// </summary>
	[DataFieldParent(Name = "Element", Text = AsuDbLocalizationDictionary.ЭлементСистемы)]
	public DbAsuSystemElement? Element { get; set; }

	/// <summary>
	/// Возвращает или задаёт ссылку на шкаф.
	/// </summary>
	[DataFieldParent(Name = "Cabinet", Text = AsuDbLocalizationDictionary.Шкаф)]
	public DbAsuCabinet? Cabinet { get; set; }

	/// <summary>
	/// Возвращает или задаёт порядковый номер комплекса в таблице.
	/// </summary>
	[DataFieldPrimitive(Name = "SortOrder", Text = AsuDbLocalizationDictionary.Порядок)]
	public int SortOrder { get; set; }

	/// <summary>
	/// Возвращает или задаёт таблицу каталога, из которой выбрана запись.
	/// </summary>
	[DataFieldPrimitive(Name = "CatalogTable", Text = AsuDbLocalizationDictionary.ТаблицаКаталога)]
	public string CatalogTable
	{
		get => _catalogTable;
		set
		{
			// Null is rejected here, and the field's empty-string default is kept until a caller
			// assigns a real table name.
			Guard.ThrowIf.Argument.IsNull(value);

			_catalogTable = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт ПКИ записи каталога.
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
	/// Возвращает признак автономного комплекса автоматизации без шаблона.
	/// </summary>
	public bool IsStandalone => Template == null;

	/// <summary>
	/// Возвращает состав автономного комплекса автоматизации.
	/// </summary>
	/// <remarks>
	/// Экземпляр состава создаётся при первом обращении.
	/// </remarks>
	public DbAsuNodeTemplateFieldDevice OwnUnit => _ownUnit ??= new DbAsuNodeTemplateFieldDevice();

	/// <summary>
	/// Возвращает или задаёт установку устройства.
	/// </summary>
	/// <remarks>
	/// Значение хранится в составе <see cref="OwnUnit"/>.
	/// </remarks>
	[DataFieldPrimitive(Name = "Installation", Text = AsuDbLocalizationDictionary.УстановкаУстройства, DefaultValue = AsuDeviceInstallation.InField)]
	public AsuDeviceInstallation Installation
	{
		// Reading Installation creates OwnUnit if it does not exist yet. So even a plain getter
		// can allocate, and it does so on template-based rows too.
		get => OwnUnit.Installation;
		// The value lives only in OwnUnit. Replacing or recreating the OwnUnit instance would drop
		// any Installation already set.
		set => OwnUnit.Installation = value;
	}

	/// <summary>
	/// Возвращает или задаёт флаг исключения устройства из спецификации.
	/// </summary>
	[DataFieldPrimitive(Name = "ExcludedFromSpecification", Text = AsuDbLocalizationDictionary.НеВыводитьВСпецификацию)]
	public bool ExcludedFromSpecification { get; set; }

	// This is an explicit interface implementation, so the designation is reached only through
	// IMarkedRow. It shares storage with InstanceName, and writing either one changes both.
	string IMarkedRow.Designation
	{
		get => InstanceName;
		set
		{
			// The same null check also runs in the InstanceName setter. Passing null here throws
			// before InstanceName is touched.
			Guard.ThrowIf.Argument.IsNull(value);

			InstanceName = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт локальный Id экземпляра в базе.
	/// </summary>
	public int DbId { get; set; }
}
