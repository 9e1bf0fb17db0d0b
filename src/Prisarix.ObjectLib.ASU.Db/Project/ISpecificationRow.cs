namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
///   Интерфейс содержит как строка с номенклатурной позицией показывается в спецификации.
/// </summary>
public interface ISpecificationRow
{

	/// <summary>
	///   Устанавливает признак исключения строки из спецификации.
	/// </summary>
	bool ExcludedFromSpecification { get; set; }
}
