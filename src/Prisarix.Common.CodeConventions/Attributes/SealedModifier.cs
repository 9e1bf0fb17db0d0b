namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Whether a <see cref="NanoClassAttribute"/> class is meant to be sealed.
/// </summary>
public enum SealedModifier
{
    Sealed,
    NotSealed
}
