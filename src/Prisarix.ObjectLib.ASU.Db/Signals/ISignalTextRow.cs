namespace Prisarix.ObjectLib.ASU.Db.Signals;

/// <summary>
///   Строка с текстовым описанием сигнала.
/// </summary>
public interface ISignalTextRow
{

	/// <summary>
	///   Наименование сигнала.
	/// </summary>
	string SignalName { get; set; }

	/// <summary>
	///   Нижний предел измерения.
	/// </summary>
	string LowerLimit { get; set; }

	/// <summary>
	///   Верхний предел измерения.
	/// </summary>
	string UpperLimit { get; set; }

	/// <summary>
	///   Единица измерения.
	/// </summary>
	string MeasureUnit { get; set; }

	/// <summary>
	///   Схема подключения.
	/// </summary>
	string ConnectionScheme { get; set; }
}
