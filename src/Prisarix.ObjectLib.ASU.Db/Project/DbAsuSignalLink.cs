using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS;
using Prisarix.Studio;
using System.Xaml;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Представляет строку таблицы подключений сигналов комплекса автоматизации.
/// </summary>
[DataType(
	Name = "AsuSignalLink",
	Text = AsuDbLocalizationDictionary.ПодключенияСигналов,
	Visible = false,
	Application = new [] { ApplicationTypeEnum.Db })]
public sealed class DbAsuSignalLink : IDbIdProvider
{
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
	/// Возвращает или задаёт контроллер, к порту которого подключён сигнал.
	/// </summary>
	[DataFieldParent(Name = "Controller", Text = AsuDbLocalizationDictionary.Контроллер)]
	public DbAsuCabinetDevice? Controller { get; set; }

	/// <summary>
	/// Возвращает или задаёт номер порта контроллера, к которому подключён сигнал.
	/// </summary>
	[DataFieldPrimitive(Name = "PortId", Text = AsuDbLocalizationDictionary.НомерПортаКонтроллера)]
	public int PortId { get; set; }

	/// <summary>
	/// Возвращает или задаёт порядковый номер подключения в таблице.
	/// </summary>
	[DataFieldPrimitive(Name = "SortOrder", Text = AsuDbLocalizationDictionary.Порядок)]
	public int SortOrder { get; set; }

	/// <summary>
	/// Возвращает или задаёт локальный Id строки в базе.
	/// </summary>
	public int DbId { get; set; }
}
