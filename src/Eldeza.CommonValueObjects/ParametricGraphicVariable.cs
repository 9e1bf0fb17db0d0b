using Prisarix.Common.Guard;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Parametric graphic variable.
/// </summary>
public sealed class ParametricGraphicVariable
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="description">Description.</param>
    /// <param name="expression">Expression.</param>
    /// <param name="value">Value.</param>
    public ParametricGraphicVariable(string name, string description, string expression, double value)
    {
        // Only null is rejected; an empty name, description or expression is accepted. Value is
        // stored as given and not computed from Expression here. Equality is by reference, since
        // there is no Equals override.
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(description);
        Guard.ThrowIf.Argument.IsNull(expression);
        
        Name = name;
        Description = description;
        Expression = expression;
        Value = value;
    }

    /// <summary>
    /// Name.
    /// </summary>
    public string Name { get; }
    
    /// <summary>
    /// Description.
    /// </summary>
    public string Description { get; }
    
    /// <summary>
    /// Expression.
    /// </summary>
    public string Expression { get; }
    
    /// <summary>
    /// Value.
    /// </summary>
    public double Value { get; }
}
