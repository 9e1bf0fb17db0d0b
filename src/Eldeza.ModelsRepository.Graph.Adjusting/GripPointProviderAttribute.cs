using System;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

/// <summary>
/// Marked family provider as grip point provider
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class GripPointProviderAttribute : Attribute
{
}
