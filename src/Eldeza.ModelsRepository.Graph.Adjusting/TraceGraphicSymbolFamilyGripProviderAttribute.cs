using System;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

/// <summary>
/// Marked family provider as trace graphic symbol grip point provider
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
internal sealed class TraceGraphicSymbolFamilyGripProviderAttribute : Attribute
{
}
