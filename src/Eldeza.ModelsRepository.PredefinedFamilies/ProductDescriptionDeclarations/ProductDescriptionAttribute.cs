using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Атрибут, обозначающий интерфейс как описатель изделия.
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
[MeansImplicitUse]
public sealed class ProductDescriptionAttribute : Attribute;
