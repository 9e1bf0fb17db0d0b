namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Атрибут, идентифицирующий обязательное семейство. Такие семейства редактировать и удалять нельзя.
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
public sealed class NecessarilyFamilyAttribute() : Attribute;
