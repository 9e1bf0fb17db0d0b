namespace Eldeza.CommonValueObjects;

/// <summary>
/// Optional length range value object.
/// </summary>
public readonly struct OptionalLengthRange
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="fromValue">From value.</param>
    /// <param name="toValue">To value.</param>
    public OptionalLengthRange(OptionalLength fromValue, OptionalLength toValue)
    {
        // No ordering check between the two ends; both are stored as given. With no equality
        // members, comparison uses the default field-wise struct equality.
        FromValue = fromValue;
        ToValue = toValue;
    }

    /// <summary>
    /// From value.
    /// </summary>
    public OptionalLength FromValue { get; }
    
    /// <summary>
    /// To value.
    /// </summary>
    public OptionalLength ToValue { get; }
    
    /// <summary>
    /// Not set instance.
    /// </summary>
    public static readonly OptionalLengthRange NotSet = new OptionalLengthRange(OptionalLength.NotSet, OptionalLength.NotSet);
}
