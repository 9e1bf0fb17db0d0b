using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks how far a class is implemented.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ClassImplementationStatusAttribute : Attribute
{
    public ClassImplementationStatusAttribute(ImplementationStatus status)
    {
        Status = status;
    }

    /// <summary>
    /// The class's implementation status.
    /// </summary>
    public ImplementationStatus Status { get; }
}
