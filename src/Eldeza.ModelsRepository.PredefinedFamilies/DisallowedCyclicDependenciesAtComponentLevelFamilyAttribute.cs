namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Атрибут, идентифицирующий семейство, которое не ожидает циклических зависимостей на уровне компонентов.
/// Например, чтение компонентности семейства трубы ожидает нахождения только веток и исключает циклические зависимости.
/// Поэтому в большей части семейств, инициализация которых приводит к получению компонентности, выставляется этот атрибут.
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
public sealed class DisallowedCyclicDependenciesAtComponentLevelFamilyAttribute() : Attribute;
