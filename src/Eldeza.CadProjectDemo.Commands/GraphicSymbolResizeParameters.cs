/*
 * Holds whether a graphic symbol is resized to fit and which resize mode applies.
 */
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadProjectDemo.Commands;

public readonly record struct GraphicSymbolResizeParameters(
    bool ResizeToFit,

    GraphicSymbolResizeMode ResizeMode);
