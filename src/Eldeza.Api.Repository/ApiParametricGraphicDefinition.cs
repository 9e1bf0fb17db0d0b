/*
 * Holds the validated inputs for a parametric graphic product: a non-empty name and data array, a
 * non-null color, and a non-null variable list that may be empty. Values are stored as given, so
 * the data array and the list are shared with the caller, not copied.
 */
using Eldeza.CommonValueObjects;
using System.Runtime.CompilerServices;

namespace Eldeza.Api.Repository;

public sealed class ApiParametricGraphicDefinition
{
    public ApiParametricGraphicDefinition(string name, byte[] data, Color color, IReadOnlyList<ParametricGraphicVariable> variables)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(name, nameof(name));
        Guard.ThrowIf.Argument.IsNullOrEmpty(data, nameof(data));
        Guard.ThrowIf.Argument.IsNull(color, nameof(color));
        Guard.ThrowIf.Argument.IsNull(variables, nameof(variables));

        Name = name;
        Data = data;
        Color = color;
        Variables = variables;
    }

    public string Name { get; }
    public byte[] Data { get; }
    public Color Color { get; }
    public IReadOnlyList<ParametricGraphicVariable> Variables { get; }
}
