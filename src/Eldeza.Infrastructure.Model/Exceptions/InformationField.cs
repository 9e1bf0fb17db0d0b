using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.Infrastructure.Model.Exceptions;

/// <summary>
/// One named piece of additional information sent to technical support with an error.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class InformationField
{
    public InformationField(string name, string value)
    {
        ThrowIf.Argument.IsNull(name);
        ThrowIf.Argument.IsNull(value);

        Name = name;
        Value = value;
    }

    public string Name { get; }

    public string Value { get; }

    public override string ToString() => $"{Name}: {Value}";
}
