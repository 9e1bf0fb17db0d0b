/*
 * Any non-default row field validation status counts as an error.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;

namespace Eldeza.TableView;

public static class RowFieldValidationStatusExtensions
{
    public static bool HasError(this RowFieldValidationStatus @this) => @this != default;
}
