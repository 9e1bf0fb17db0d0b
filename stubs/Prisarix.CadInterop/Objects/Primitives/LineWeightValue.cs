// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's line weights.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A line weight of the host, in hundredths of a millimetre.
    /// </summary>
    public enum LineWeightValue
    {
        Thin000 = 0,
        Thin005 = 5,
        Thin009 = 9,
        Thin013 = 13,
        Thin015 = 15,
        Thin018 = 18,
        Thin020 = 20,
        Thin025 = 25,
        Thin030 = 30,
        Thin035 = 35,
        Thin040 = 40,
        Thin050 = 50,
        Thin053 = 53,
        Thin060 = 60,
        Thin070 = 70,
        Thin080 = 80,
        Thin090 = 90,
        Thin100 = 100,
        Thin106 = 106,
        Thin120 = 120,
        Thin140 = 140,
        Thin158 = 158,
        Thin200 = 200,
        Thin211 = 211,
        ByDefault = -3
    }
}
