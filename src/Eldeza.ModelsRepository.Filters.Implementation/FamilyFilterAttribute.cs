using System;

namespace Eldeza.ModelsRepository.Filters.Implementation;

/// <summary>
/// Marks a family filter that <see cref="FamilyFilterRegistrator"/> registers.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class FamilyFilterAttribute : Attribute;
