namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
///   Строка с маркировкой.
/// </summary>
public interface IMarkedRow
{

	/// <summary>
	///   Маркировка.
	/// </summary>
	string Designation { get; set; }

	/// <summary>
	///   Номер маркировки.
	/// </summary>
	int MarkNumber { get; set; }

	/// <summary>
	///   Маска, по которой собирается маркировка.
	/// </summary>
	string? MarkedAs { get; set; }
}
