/*
 * Converts line weights from the model's enum into the CAD interop LineWeight value without state,
 * caching or a lookup table; each call constructs its result anew.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities.EntityTraitsConverters;

/// <summary>
/// Maps the model's line weight enum one to one onto the CAD platform's line weights. Each model
/// value LineWeightNNN pairs with ThinNNN of the same digits, so LineWeight025 becomes Thin025.
/// </summary>
internal static class LineWeightToCadConverter
{
    /// <summary>
    /// Every result is built with LineWeightMode.Specified. A value added to the
    /// model enum without a case here falls to the default arm and throws.
    /// </summary>
    public static LineWeight Convert(Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight lineWeight)
    {
        // For example, LineWeight053 matches its arm and yields LineWeight(Thin053, Specified). An
        // integer cast to the model enum that matches no named case reaches the default arm, whose
        // exception carries the parameter name and the offending value.
        return lineWeight switch
        {
            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight000 => new LineWeight(LineWeightValue.Thin000,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight005 => new LineWeight(LineWeightValue.Thin005,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight009 => new LineWeight(LineWeightValue.Thin009,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight013 => new LineWeight(LineWeightValue.Thin013,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight015 => new LineWeight(LineWeightValue.Thin015,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight018 => new LineWeight(LineWeightValue.Thin018,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight020 => new LineWeight(LineWeightValue.Thin020,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight025 => new LineWeight(LineWeightValue.Thin025,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight030 => new LineWeight(LineWeightValue.Thin030,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight035 => new LineWeight(LineWeightValue.Thin035,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight040 => new LineWeight(LineWeightValue.Thin040,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight050 => new LineWeight(LineWeightValue.Thin050,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight053 => new LineWeight(LineWeightValue.Thin053,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight060 => new LineWeight(LineWeightValue.Thin060,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight070 => new LineWeight(LineWeightValue.Thin070,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight080 => new LineWeight(LineWeightValue.Thin080,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight090 => new LineWeight(LineWeightValue.Thin090,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight100 => new LineWeight(LineWeightValue.Thin100,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight106 => new LineWeight(LineWeightValue.Thin106,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight120 => new LineWeight(LineWeightValue.Thin120,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight140 => new LineWeight(LineWeightValue.Thin140,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight158 => new LineWeight(LineWeightValue.Thin158,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight200 => new LineWeight(LineWeightValue.Thin200,
                LineWeightMode.Specified),

            Eldeza.ModelsRepository.BasicData.Common.Enums.LineWeight.LineWeight211 => new LineWeight(LineWeightValue.Thin211,
                LineWeightMode.Specified),
            
            _ => throw new ArgumentOutOfRangeException(nameof(lineWeight), lineWeight, null)
        };
    }
}
