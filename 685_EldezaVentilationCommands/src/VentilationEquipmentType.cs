namespace Eldeza.Ventilation.Commands;

/// <summary>
/// The kinds of ventilation equipment a product can be given.
/// </summary>
public enum VentilationEquipmentType
{
    LinearElement,
    Bend,
    Tee,
    Cross,
    Duck,
    Plug,
    Diffuser,
    Fixtures,
    SystemEnter,
    AirDistributor,
}
