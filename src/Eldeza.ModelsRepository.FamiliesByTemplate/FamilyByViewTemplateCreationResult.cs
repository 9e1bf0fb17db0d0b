/*
 * Record returned by the view-template creator's Create, pairing the resulting graphic symbols and
 * leaders in constant lists.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;

// ReSharper disable once CheckNamespace
namespace Eldeza.ModelsRepository.FamiliesByTemplate;

public sealed record FamilyByViewTemplateCreationResult(
    ConstantList<IGraphicSymbol> GraphicSymbols, 
    ConstantList<ILeaderBase> Leaders);
