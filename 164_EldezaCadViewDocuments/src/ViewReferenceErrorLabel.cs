using Eldeza.CadViewEntities;
using Eldeza.Geometry.Query;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.CommonFamilyHelpers.Access;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using AttachmentPoint = Prisarix.CadInterop.Objects.Primitives.MText.AttachmentPoint;

namespace Eldeza.CadViewDocuments
{
    public sealed record ViewReferenceErrorLabel
    {
        /// <summary>
        /// The text is measured once here at the default height with a middle-left attachment; the
        /// result may be null, and in that case the measured width is zero.
        /// </summary>
        public static ViewReferenceErrorLabel Create(MTextCreator creator, string text)
        {
            Guard.ThrowIf.Argument.IsNull(text);

            var data = new MTextData(text)
            {
                TextHeight = Length.Default,
                AttachmentPoint = AttachmentPoint.MiddleLeft,
                Location = Position3D.Zero,
                Normal = Vector3.ZAxis,
                Direction = Vector3.XAxis
            };

            var measured = creator.TryCreate(data);
            return new ViewReferenceErrorLabel(text, measured);
        }

        /// <summary>
        /// Estimates a height that would make the text about targetWidth wide, assuming roughly one
        /// height unit per character; for example, 0.8 m over 8 characters gives 0.1 m. The result
        /// is clamped to Length.MinValue, so an empty or very long text never yields a height below
        /// the minimum.
        /// </summary>
        private Length EstimateTextHeight(Distance targetWidth)
        {
            var length = _text.Length;
            var height = targetWidth / length;


            var correctHeight = Length.CreateOrThrow(
                Meter.Max(height, Length.MinValue.Meter));

            return correctHeight;
        }

        private readonly string _text;
        private readonly IMText _measured;
        private readonly Distance _measuredWidth;

        private ViewReferenceErrorLabel(string text, IMText measured)
        {
            _text = text;
            _measured = measured;
            _measuredWidth = measured is not null ? measured.ActualWidth() : Distance.Zero;
        }
    }
}
