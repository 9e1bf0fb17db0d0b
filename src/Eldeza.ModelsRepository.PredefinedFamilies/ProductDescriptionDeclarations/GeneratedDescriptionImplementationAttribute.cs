namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Обозначает сгенерированную реализацию состояния изделия или описателя.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class GeneratedDescriptionImplementationAttribute() : Attribute;
