using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators;

/// <summary>
///     Property filter condition description containing name of the condition and serial number of the condition in the
///     overall filter condition.
/// </summary>
internal readonly struct IndexedPropertyFilterConditionDescription
{
    /// <summary>
    ///     Name of the property filter condition.
    /// </summary>
    public string ConditionName { get; }

    /// <summary>
    ///     Serial number of the condition in the overall filter condition.
    /// </summary>
    public int SerialNumberInPropertyFilter { get; }

    /// <summary>
    ///     Initializes a new instance of the
    ///     <see cref="IndexedPropertyFilterConditionDescription" />
    ///     structure.
    /// </summary>
    /// <param name="conditionName">
    ///     Name of the property filter condition.
    /// </param>
    /// <param name="serialNumberInPropertyFilter">
    ///     Serial number of the condition in the
    ///     overall filter condition.
    /// </param>
    public IndexedPropertyFilterConditionDescription(
        string conditionName,
        int serialNumberInPropertyFilter
    )
    {
        // These checks run only in this constructor.
        // default(IndexedPropertyFilterConditionDescription) bypasses them, leaving a null name
        // and zero.
        Guard.ThrowIf.Argument.IsNull(conditionName);
        Guard.ThrowIf.Argument.Negative(serialNumberInPropertyFilter);
        ConditionName = conditionName;
        SerialNumberInPropertyFilter = serialNumberInPropertyFilter;
    }
}
