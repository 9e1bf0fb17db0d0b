using Eldeza.Api.Model.Output;
using Eldeza.Api.Model.PredefinedFamilies;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.Validation;

/// <summary>
/// Checks that every linear product has a length and a profile, all of them greater than zero.
/// </summary>
internal static class ExchangeLinearProductsValidator
{
    public static void Validate(IReadOnlyExchangeModel model, OperationDiagnosticLog diagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(diagnosticLog);
        Guard.ThrowIf.Argument.IsNull(model);

        var linearVolume = EldezaFamilies.LinearVolume;
        for (var index = 0; index < model.Products.Count; index++)
        {
            if (model.Products[index] is not IReadOnlyExchangeLinearProduct product)
            {
                continue;
            }

            // Read through the values rather than Length/Profile: a product read back from a file
            // may lack them.
            if (!product.Properties.TryGetValue(linearVolume.Length, out var length) || !IsPositive(length))
            {
                diagnosticLog.Report(string.Format(Resources.Diagnostics.LinearProductLengthNotPositive, index), OutputLevel.Error);
            }

            if (!product.Properties.TryGetValue(linearVolume.InHeight, out var sizeX) || !IsPositive(sizeX)
                || !product.Properties.TryGetValue(linearVolume.InWidth, out var sizeY) || !IsPositive(sizeY))
            {
                diagnosticLog.Report(string.Format(Resources.Diagnostics.LinearProductProfileNotPositive, index), OutputLevel.Error);
            }
        }
    }

    private static bool IsPositive(Length length) => length.Meter > Meter.Zero;
}
