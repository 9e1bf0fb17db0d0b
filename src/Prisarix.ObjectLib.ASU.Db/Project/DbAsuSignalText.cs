using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.OPS;
using Prisarix.Studio;
using System.Xaml;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Представляет строку таблицы наименований технологических параметров комплекса автоматизации.
/// </summary>
[DataType(
	Name = "AsuSignalText",
	Text = AsuDbLocalizationDictionary.НаименованияСигналов,
	Visible = false,
	Application = new [] { ApplicationTypeEnum.Db })]
public sealed class DbAsuSignalText : IDbIdProvider, ISignalTextRow
{
	// All five text fields start empty, so ISignalTextRow consumers always get a non-null string
	// from a fresh row.
	private string _signalName = string.Empty;
	private string _lowerLimit = string.Empty;
	private string _upperLimit = string.Empty;
	private string _measureUnit = string.Empty;
	private string _connectionScheme = string.Empty;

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
	/// Возвращает или задаёт наименование контролируемого параметра.
	/// </summary>
	[DataFieldPrimitive(Name = "SignalName", Text = AsuDbLocalizationDictionary.НаименованиеТехнологическогоПараметра)]
	public string SignalName
	{
		get => _signalName;
		set
		{
			// Null is rejected, while empty strings are stored as given.
			Guard.ThrowIf.Argument.IsNull(value);

			_signalName = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт нижний предел измерения.
	/// </summary>
	[DataFieldPrimitive(Name = "LowerLimit", Text = AsuDbLocalizationDictionary.НижнийПределИзмерения)]
	public string LowerLimit
	{
		get => _lowerLimit;
		set
		{
			// Limits are kept as free text, not numbers. Nothing here checks that the value
			// parses, or that it is below UpperLimit.
			Guard.ThrowIf.Argument.IsNull(value);

			_lowerLimit = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт верхний предел измерения.
	/// </summary>
	[DataFieldPrimitive(Name = "UpperLimit", Text = AsuDbLocalizationDictionary.ВерхнийПределИзмерения)]
	public string UpperLimit
	{
		get => _upperLimit;
		set
		{
			// Free text, with only null rejected. An empty string is allowed, and so is a value
			// that is lower than LowerLimit.
			Guard.ThrowIf.Argument.IsNull(value);

			_upperLimit = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт единицу измерения.
	/// </summary>
	[DataFieldPrimitive(Name = "MeasureUnit", Text = AsuDbLocalizationDictionary.ЕдиницаИзмерения)]
	public string MeasureUnit
	{
		get => _measureUnit;
		set
		{
			// Null is rejected, and the unit string is stored without being checked against the
			// limits.
			Guard.ThrowIf.Argument.IsNull(value);

			_measureUnit = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт схему подключения.
	/// </summary>
	[DataFieldPrimitive(Name = "ConnectionScheme", Text = AsuDbLocalizationDictionary.СхемаПодключения)]
	public string ConnectionScheme
	{
		get => _connectionScheme;
		set
		{
			// Null is rejected here, and an empty string is accepted.
			Guard.ThrowIf.Argument.IsNull(value);

			_connectionScheme = value;
		}
	}

	/// <summary>
	/// Возвращает или задаёт локальный Id строки в базе.
	/// </summary>
	public int DbId { get; set; }
}
