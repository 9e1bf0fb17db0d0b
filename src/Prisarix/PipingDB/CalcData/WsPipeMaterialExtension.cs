/*
 * Gives each pipe material a fixed emissivity factor. For example, Steel gives 0.9, MetalPlastic
 * gives 0.5 and AluminiumAlloy gives 0.09.
 */
namespace Prisarix.PipingDB.CalcData;

using Prisarix.WS;
using Prisarix.WS.Model;

/// <summary>
/// WS pipe material extensions.
/// </summary>
public static class WsPipeMaterialExtension
{
    /// <summary>
    /// Get pipe material emissivity.
    /// </summary>
    /// <param name="material">Target material.</param>
    /// <returns>Pipe coefficient.</returns>
    public static double GetEmissivity(this WsPipeMaterial material)
    {
        // Several materials share a value: Steel, Ceramic, Glass and Bronze all give 0.9, and the
        // two concrete materials and Asbestos give 0.85.
        switch (material)
        {
            case WsPipeMaterial.Steel: return 0.9;
            case WsPipeMaterial.CastIron: return 0.7;
            case WsPipeMaterial.Plastic: return 0.91;
            case WsPipeMaterial.MetalPlastic: return 0.5;
            case WsPipeMaterial.Polymer: return 0.91;
            case WsPipeMaterial.Ceramic: return 0.9;
            case WsPipeMaterial.ConcreteVibroHydroPressed: return 0.85;
            case WsPipeMaterial.ConcreteCentrofuge: return 0.85;
            case WsPipeMaterial.Asbestos: return 0.85;
            case WsPipeMaterial.Glass: return 0.9;
            case WsPipeMaterial.Cooper: return 0.78;
            case WsPipeMaterial.Brass: return 0.6;
            case WsPipeMaterial.Bronze: return 0.9;
            case WsPipeMaterial.AluminiumAlloy: return 0.09;
            case WsPipeMaterial.NickelAlloy: return 0.86;
            case WsPipeMaterial.Titanium: return 0.19;
            case WsPipeMaterial.Porcelain: return 0.92;
            // A material with no case of its own gets 0.9, the same value as Steel.
            default: return 0.9;
        }
    }
}
