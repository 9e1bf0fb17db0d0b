namespace Eldeza.Collaboration.Merge.Data.Operations;

/// <summary>
/// Данные операции.
/// </summary>
public interface IOperationData
{
	/// <summary>
	/// Необобщенный тип операции.
	/// </summary>
	public Type OperationNonGenericType { get; }
}
