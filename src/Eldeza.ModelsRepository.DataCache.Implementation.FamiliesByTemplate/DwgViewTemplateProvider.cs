using System.Diagnostics.CodeAnalysis;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// Gives a DWG view template product's design template and state, if both are known.
/// </summary>
internal delegate bool DwgViewTemplateProvider(ProductId dwgTemplateProductId,
    [MaybeNullWhen(false)] out ViewDesignTemplate viewDesignTemplate,
    [MaybeNullWhen(false)] out DwgTemplateProductState dwgTemplateProductState);
