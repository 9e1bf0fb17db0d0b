using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a small class and states the accessibility and modifiers it is meant to keep.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class NanoClassAttribute(Accessibility accessibility, StaticModifier staticModifier, SealedModifier sealedModifier) : Attribute
{
    /// <summary>The accessibility the class is meant to keep.</summary>
    public Accessibility Accessibility { get; } = accessibility;

    /// <summary>Whether the class is meant to be static.</summary>
    public StaticModifier StaticModifier { get; } = staticModifier;

    /// <summary>Whether the class is meant to be sealed.</summary>
    public SealedModifier SealedModifier { get; } = sealedModifier;
}
