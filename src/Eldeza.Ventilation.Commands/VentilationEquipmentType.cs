namespace Eldeza.Ventilation.Commands;

/// <summary>
/// The kinds of ventilation equipment a creator adds to a product.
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
