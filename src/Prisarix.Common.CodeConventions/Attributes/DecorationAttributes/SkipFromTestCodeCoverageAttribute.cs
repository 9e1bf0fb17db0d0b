using System;

namespace Prisarix.Common.CodeConventions.Attributes.DecorationAttributes;

/// <summary>
/// Marks a type left out of the test code coverage.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
public sealed class SkipFromTestCodeCoverageAttribute : Attribute;
