using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает член, написанный генератором кода указанной версии.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event | AttributeTargets.Constructor, Inherited = false)]
public sealed class CodeGeneratedAttribute : Attribute
{
    public CodeGeneratedAttribute(string generatorVersion)
    {
        Guard.ThrowIf.Argument.IsNull(generatorVersion, nameof(generatorVersion));

        GeneratorVersion = generatorVersion;
    }

    /// <summary>
    /// Версия генератора, написавшего член.
    /// </summary>
    public string GeneratorVersion { get; }
}
