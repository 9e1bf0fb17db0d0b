using Eldeza.Collaboration.Merge.Data.Resources;
using Eldeza.Localization;

namespace Eldeza.Collaboration.Merge.Data;

/// <summary>
/// Предопределенные категории конфликтов.
/// </summary>
[LocalizeEnum(typeof(Strings), nameof(Strings.MergeConflictsCategory))]
public enum MergeConflictsCategory
{
	/// <summary>
	/// Конфликты использования удаленных свойств.
	/// </summary>
	[LocalizeEnumMember(nameof(Strings.RemovedUsedPropertyConflictsCategory))]
	RemovedUsedProperty,
	/// <summary>
	/// Конфликты использования удаленных семейств.
	/// </summary>
	[LocalizeEnumMember(nameof(Strings.RemovedUsedFamilyConflictsCategory))]
	RemovedUsedFamily,
	/// <summary>
	/// Конфликты использования удаленных видов.
	/// </summary>
	[LocalizeEnumMember(nameof(Strings.RemovedUsedViewConflictsCategory))]
	RemovedUsedView,
	/// <summary>
	/// Конфликты использования удаленных изделий.
	/// </summary>
	[LocalizeEnumMember(nameof(Strings.RemovedUsedProductInstanceConflictsCategory))]
	RemovedUsedProductInstance,
	/// <summary>
	/// Конфликты использования устаревших изделий.
	/// </summary>
	[LocalizeEnumMember(nameof(Strings.DeprecatedUsedProductConflictsCategory))]
	DeprecatedUsedProduct,
	/// <summary>
	/// Конфликты пересекающихся операций.
	/// </summary>
	[LocalizeEnumMember(nameof(Strings.OverlappingOperationsConflictsCategory))]
	OverlappingOperations,
	/// <summary>
	/// Конфликты проставления операцией <see cref="Operations.EditProductPropertyValue"/> закрывающего признака
	/// изменяемому изделию.
	/// </summary>
	[LocalizeEnumMember(nameof(Strings.ClosedPropertyModifiedConflictsCategory))]
	ClosedPropertyModified,
	/// <summary>
	/// Конфликты нарушения инвариантов из-за слияния.
	/// </summary>
	[LocalizeEnumMember(nameof(Strings.InvariantViolatedDueToMergeConflictsCategory))]
	InvariantViolatedDueToMerge,
	/// <summary>
	/// Конфликты нарушения инвариантов из-за предыдущих резолюций.
	/// </summary>
	[LocalizeEnumMember(nameof(Strings.InvariantViolatedDueToPreviousResolutionsConflictsCategory))]
	InvariantViolatedDueToPreviousResolutions
}
