/*
 * Defines one constant: a composite-format placeholder that refers to argument index zero.
 */
namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;
public static class DelegateValueConstants
{
    public const string DependentValueExpression = "{0}";
}
