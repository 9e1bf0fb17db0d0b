namespace Eldeza.Repeater.GraphicCutting
{
    /// <summary>
    /// Cuts a parametric graphic to a linear volume (072's graphic cutting configurator and 089's parametric linear
    /// volume creator call it; no implementation is in this version's files).
    /// </summary>
    public interface IConcurrentParametricGraphicCuttingConfigurator : IConcurrentGraphicCuttingConfigurator
    {
    }
}
