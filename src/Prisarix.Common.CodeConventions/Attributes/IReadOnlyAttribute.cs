using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a class whose instances keep no state that changes after creation, so one instance serves concurrent callers.
/// Written from its uses on Eldeza.ServerUtils's trace services; no file of the first commit holds it.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class IReadOnlyAttribute : Attribute;
