/*
 * A linear product whose length and cross-section profile are stored as LinearVolume family
 * properties; the getters rebuild them from those properties and the setters write them.
 */
using Eldeza.Api.Model.PredefinedFamilies;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model
{
    internal sealed class ExchangeLinearProduct : NewExchangeProduct, IExchangeLinearProduct
    {
        public Length Length => Properties.GetValue<Length>(EldezaFamilies.LinearVolume.Length);

        /// <summary>
        /// Only the In-side profile type, height and width are read; SetProfile keeps the Out side
        /// equal to them.
        /// </summary>
        public LinearProfile Profile => LinearProfile.Of(
            Properties.GetValue<PipeProfileType>(EldezaFamilies.LinearVolume.InProfile),
            Properties.GetValue<Length>(EldezaFamilies.LinearVolume.InHeight),
            Properties.GetValue<Length>(EldezaFamilies.LinearVolume.InWidth));

        public void SetLength(Length length)
        {
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));

            var linearVolumeDefinition = EldezaFamilies.LinearVolume;
            Properties.SetValue(linearVolumeDefinition.Length, length);
            // The same length is stored a second time as the target length, converted to Distance.
            Properties.SetValue(linearVolumeDefinition.TargetLength, (Distance)length);
        }

        public void SetProfile(LinearProfile profile)
        {
            Guard.ThrowIf.Argument.IsNull(profile, nameof(profile));

            var linearVolumeDefinition = EldezaFamilies.LinearVolume;
            Properties.SetValue(linearVolumeDefinition.InProfile, profile.ProfileType);
            Properties.SetValue(linearVolumeDefinition.OutProfile, profile.ProfileType);
            // SizeX is stored as height and SizeY as width. A profile with SizeX 100 and SizeY 50
            // gives InHeight and OutHeight 100, and InWidth and OutWidth 50. Profile then passes
            // InHeight before InWidth to LinearProfile.Of.
            Properties.SetValue(linearVolumeDefinition.InHeight, profile.SizeX);
            Properties.SetValue(linearVolumeDefinition.OutHeight, profile.SizeX);
            Properties.SetValue(linearVolumeDefinition.InWidth, profile.SizeY);
            Properties.SetValue(linearVolumeDefinition.OutWidth, profile.SizeY);
        }

        #region Implementation of IExchangeLinearProduct

        IReadOnlyExchangeLinearProduct IExchangeLinearProduct.AsReadOnly() => this;

        #endregion
    }
}
