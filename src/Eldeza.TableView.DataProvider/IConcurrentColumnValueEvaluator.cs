using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.PropertyValueInfo;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Evaluates a column's mask for one instance.
/// </summary>
internal interface IConcurrentColumnValueEvaluator
{
    /// <summary>
    /// The column's text for the instance; false when its expression does not evaluate.
    /// </summary>
    bool TryEvaluate(TableViewColumnReflection column, IInstanceWithEveryFamily instance, IPropertyValueInfoProvider valueInfoProvider,
        [MaybeNullWhen(false)] out string result);

    /// <summary>
    /// The column's text for the instance, or the error text.
    /// </summary>
    string EvaluateOrGetError(TableViewColumnReflection column, IInstanceWithEveryFamily instance, IPropertyValueInfoProvider valueInfoProvider);
}
