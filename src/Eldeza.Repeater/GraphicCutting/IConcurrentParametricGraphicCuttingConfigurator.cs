namespace Eldeza.Repeater.GraphicCutting
{
    /// <summary>
    /// Cuts a parametric graphic to a linear volume (Eldeza.Api.Repository's graphic cutting configurator and Eldeza.Ventilation.CommandHandlers's parametric linear
    /// volume creator call it; no implementation is in this version's files).
    /// </summary>
    public interface IConcurrentParametricGraphicCuttingConfigurator : IConcurrentGraphicCuttingConfigurator
    {
    }
}
