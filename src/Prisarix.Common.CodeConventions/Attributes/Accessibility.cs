namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// The accessibility a <see cref="NanoClassAttribute"/> class is meant to keep.
/// </summary>
public enum Accessibility
{
    Internal
}
