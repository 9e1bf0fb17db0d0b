using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;

/// <summary>
/// Репрезентует значение свойства с ссылкой на его объект-владелец 
/// </summary>
[PublicAPI]
public sealed record ValueWithReferenceObject(object? Value, IReferenceObjectWithEveryFamily ReferenceObject);
