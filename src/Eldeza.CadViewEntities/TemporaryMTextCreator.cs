/*
 * Supplies the TryCreate step of MTextCreatorBase, whose constructor receives the text style
 * converter and the cached space DWG view data: the injected creator builds a cookie from the
 * MText data, and that cookie is wrapped in a TemporaryMText together with the drawing scale.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.CadViewEntities
{
	/// <summary>
	/// Represents <see cref="IMText"/> creator.
	/// </summary>
	internal sealed class TemporaryMTextCreator
		: MTextCreatorBase
	{
		private readonly IMTextCreator _creator;

		/// <summary>
		/// Initialize a new instance of <see cref="TemporaryMTextCreator"/>.
		/// </summary>
		/// <param name="creator"><see cref="IMTextCreator"/> instance.</param>
		/// <param name="textStyleToObjectIdConverter"><see cref="ITextStyleToObjectIdConverter"/> instance.</param>
		public TemporaryMTextCreator(IMTextCreator creator, ITextStyleToObjectIdConverter textStyleToObjectIdConverter,
			IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData)
			: base(textStyleToObjectIdConverter, spaceDwgViewData)
		{
			Guard.ThrowIf.Argument. IsNull(spaceDwgViewData, nameof(spaceDwgViewData));
			Guard.ThrowIf.Argument. IsNull(textStyleToObjectIdConverter, nameof(textStyleToObjectIdConverter));
			Guard.ThrowIf.Argument. IsNull(creator, nameof(creator));

			_creator = creator;
		}

		/// <inheritdoc cref="MTextCreatorBase.TryCreate"/>
		protected override IMText? TryCreate(Prisarix.CadInterop.Objects.Primitives.MText.MTextData mTextData, PositiveScalar dwgScale)
		{
			Guard.ThrowIf.Argument.IsNull(mTextData, nameof(mTextData));

			var cookie = _creator.TryCreate(mTextData);
			// A null cookie from the creator yields null instead of an exception, so callers must
			// handle a text that could not be built; the scale is kept so TemporaryMText can
			// divide its measured width and height by it.
			return cookie != null ? new TemporaryMText(cookie, dwgScale) : null;
		}
	}
}
