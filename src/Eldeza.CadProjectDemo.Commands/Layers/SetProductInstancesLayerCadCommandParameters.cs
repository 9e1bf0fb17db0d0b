using Eldeza.CadContextMenu.MenuCommandParameters;

namespace Eldeza.CadProjectDemo.Commands.Layers;

/// <summary>
/// Параметры команды <see cref="SetProductInstancesLayerCadCommand"/>.
/// </summary>
public sealed record SetProductInstancesLayerCadCommandParameters(
    string ChosenLayer,
    bool IsAvailable)
    : IMenuCommandParameters;
