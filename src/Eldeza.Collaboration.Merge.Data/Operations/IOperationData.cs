namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;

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

/// <summary>
/// Данные операции заданного типа.
/// </summary>
public interface IOperationData<out TOperation> : IOperationData
	where TOperation : Operation
{
}
