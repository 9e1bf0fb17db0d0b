using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities
{
	/// <summary>
	/// Represents temporary <see cref="IMText"/> caching in memory.
	/// </summary>
	public sealed class TemporaryMText : IMText
	{
		/// <summary>
		/// Drawing scale that the cookie's measured sizes are divided by to give sizes in model
		/// units.
		/// </summary>
		private readonly PositiveScalar _dwgScale;
		private readonly MTextCookie _textCookie;

		/// <summary>
		/// Initialize a new instance of <see cref="TemporaryMText"/>.
		/// </summary>
		internal TemporaryMText(
			MTextCookie textCookie, PositiveScalar dwgScale)
		{
			Guard.ThrowIf.Argument.IsNull(textCookie, nameof(textCookie));

			_dwgScale = dwgScale;
			_textCookie = textCookie;
		}

		/// <summary>
		/// Gets actual width of the text without considering the viewport scale factor.
		/// </summary>
		public Distance ActualWidth()
		{
			// The cookie measures in drawing units, so dividing by the scale gives model size;
			// e.g. width 5 at scale 50 gives 0.1 m. PositiveScalar keeps the divisor nonzero.
			Meter width = ValueObjectsAccess.Meter.FromMeter(_textCookie.ActualWidth() / (double)_dwgScale);
			return Distance.CreateOrThrow(width);
		}

		/// <summary>
		/// Gets actual height of the text without considering the viewport scale factor.
		/// </summary>
		public Distance ActualHeight()
		{
			// Same conversion as the width: height 2.5 at scale 50 gives 0.05 m.
			Meter height = ValueObjectsAccess.Meter.FromMeter(_textCookie.ActualHeight() / (double)_dwgScale);
			return Distance.CreateOrThrow(height);
		}

		/// <summary>
		/// Render this instance with the specified world drawing utility object.
		/// </summary>
		/// <param name="worldDraw">The world drawing utility object.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="worldDraw"/> is null.
		/// </exception>
		public void WorldDraw(Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw worldDraw)
		{
			Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

			// Draws the cached cookie as is, so the drawn text keeps the drawing-scaled size,
			// unlike the measured sizes above.
			worldDraw.DrawMText(_textCookie);
		}
	}
}
