using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS;
using Prisarix.Studio;
using System.Xaml;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Представляет строку таблицы приборов комплексов автоматизации проекта.
/// </summary>
[DataType(
	Name = "AsuNodeDevice",
	Text = AsuDbLocalizationDictionary.ПриборыКомплексовПроекта,
	Visible = false,
	Application = new [] { ApplicationTypeEnum.Db })]
public sealed class DbAsuNodeDevice : IDbIdProvider, ISpecificationRow
{
	/// <summary>
	/// Возвращает или задаёт ссылку на комплекс автоматизации, в котором установлен прибор.
	/// </summary>
	[DataFieldParent(Name = "Node", Text = AsuDbLocalizationDictionary.Комплекс)]
	public DbAsuNodeInstance? Node { get; set; }

	/// <summary>
	/// Возвращает или задаёт номер прибора в составе комплекса автоматизации.
	/// </summary>
	[DataFieldPrimitive(Name = "UnitId", Text = AsuDbLocalizationDictionary.НомерПозицииВКомплексе, Main = true)]
	public int UnitId { get; set; }

	/// <summary>
	/// Возвращает или задаёт флаг исключения устройства из спецификации.
	/// </summary>
	[DataFieldPrimitive(Name = "ExcludedFromSpecification", Text = AsuDbLocalizationDictionary.НеВыводитьВСпецификацию)]
	public bool ExcludedFromSpecification { get; set; }

	/// <summary>
	/// Возвращает или задаёт локальный Id устройства в базе.
	/// </summary>
	public int DbId { get; set; }
}
