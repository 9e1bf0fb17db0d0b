using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Атрибут, обозначающий интерфейс как описатель представления.
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
[MeansImplicitUse]
public sealed class ViewDescriptionAttribute : Attribute;
