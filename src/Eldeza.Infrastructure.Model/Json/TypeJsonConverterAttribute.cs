using System;

namespace Eldeza.Infrastructure.Model.Json;

/// <summary>
/// Marks a JSON converter that every serializer of the product uses.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class TypeJsonConverterAttribute : Attribute;