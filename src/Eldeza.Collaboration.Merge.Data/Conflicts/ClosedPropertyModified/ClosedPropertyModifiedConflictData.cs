using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.ClosedPropertyModified;

/// <summary>
/// Data of a conflict where EditProductPropertyValue sets a closing attribute on a product being
/// changed; it holds the affected instance field and the operations found conflicting in it.
/// </summary>
public sealed record ClosedPropertyModifiedConflictData(
	/// <summary>
	/// Поле экземпляра, в котором содержатся операции, обнаружившие конфликт.
	/// </summary>
	InstanceFieldData InstanceField,
	/// <summary>
	/// Операции, обнаружившие конфликт.
	/// </summary>
	ConstantList<IOperationData> ConflictingOperations,
	/// <inheritdoc cref="ClosedPropertyModified" />
	bool ClosedInLocal) : IMergeConflictData;
