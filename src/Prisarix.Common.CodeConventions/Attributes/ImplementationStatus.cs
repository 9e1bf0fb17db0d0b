namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// How far a class is implemented.
/// </summary>
public enum ImplementationStatus
{
    /// <summary>
    /// The class does its job.
    /// </summary>
    Functional
}
