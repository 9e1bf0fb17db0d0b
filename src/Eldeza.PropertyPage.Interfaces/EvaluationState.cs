namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// How a property's value on the property page comes about.
/// </summary>
public enum EvaluationState
{
    Undefined,

    /// <summary>
    /// The property has no evaluation state.
    /// </summary>
    NotApplicable,

    Ok,

    Default,

    DefaultInherited,

    Inherited,

    InheritanceOverridden,

    EvaluationOverridden,

    /// <summary>
    /// The value is calculated.
    /// </summary>
    Auto,

    /// <summary>
    /// The value is evaluated from a formula given by the user.
    /// </summary>
    Manual
}
