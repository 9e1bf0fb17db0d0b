/*
 * Describes one field of a generated proxy and renders the text for its declaration, constructor
 * parameter, null check and initialization statement.
 */
using Guard;

using System.Collections.Immutable;
using System.ComponentModel;

namespace Eldeza.Interceptors.Proxy.Generation.Interceptors;

[Localizable(false)]
internal sealed class FieldInfo
{
    private string Type { get; }
    private string Name { get; }
    private ImmutableArray<string> FieldModifiers { get; }
    public bool DefaultInitialization { get; }

    public FieldInfo(string type, string name, ImmutableArray<string> fieldModifiers, bool defaultInitialization)
    {
        ThrowIf.Argument.IsNullOrEmpty(name);
        ThrowIf.Argument.IsNullOrEmpty(type);

        Type = type;
        Name = name;
        FieldModifiers = fieldModifiers;
        DefaultInitialization = defaultInitialization;
    }

    /// <summary>
    /// For type ILogger, name logger and modifiers private readonly this gives private readonly
    /// ILogger _logger; the declared field always gets an underscore prefix.
    /// </summary>
    public override string ToString()
    {
        string fieldModifier = string.Join(" ", FieldModifiers);
        return $"{fieldModifier} {Type} _{Name};";
    }

    public string ToConstructorParameterString()
    {
        return $"{Type} {Name}";
    }

    public string CheckArgumentForNull()
    {
        return $"ThrowIf.Argument.IsNull({Name}, nameof({Name}));";
    }

    /// <summary>
    /// With DefaultInitialization the field is created with new(); otherwise it is assigned from
    /// the parameter of the same name.
    /// </summary>
    public string Initialize()
    {
        return DefaultInitialization ? ToAssignWithDefaultNewString() : ToAssignString();
    }

    private string ToAssignString()
    {
        return $"_{Name} = {Name};";
    }

    private string ToAssignWithDefaultNewString()
    {
        return $"_{Name} = new();";
    }
}
