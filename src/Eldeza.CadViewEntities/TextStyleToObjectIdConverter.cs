using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.CadPlatform.Drawing;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities
{
	/// <summary>
	/// Represents a converter from <see cref="TextStyle"/> to <see cref="ObjectId"/>.
	/// </summary>
	public sealed class TextStyleToObjectIdConverter
		: ITextStyleToObjectIdConverter
	{
		private readonly IEntityDatabaseProvider _entityDatabaseProvider;
		private readonly IConcurrentTextStyleToObjectIdConverter _textStyleToObjectIdConverter;

		/// <summary>
		/// Initialize a new instance of <see cref="TextStyleToObjectIdConverter"/>.
		/// </summary>
		public TextStyleToObjectIdConverter(
			IEntityDatabaseProvider entityDatabaseProvider,
			IConcurrentTextStyleToObjectIdConverter textStyleToObjectIdConverter)
		{
			Guard.ThrowIf.Argument.IsNull(textStyleToObjectIdConverter, nameof(textStyleToObjectIdConverter));
			Guard.ThrowIf.Argument.IsNull(entityDatabaseProvider, nameof(entityDatabaseProvider));

			_entityDatabaseProvider = entityDatabaseProvider;
			_textStyleToObjectIdConverter = textStyleToObjectIdConverter;
		}

		/// <summary>
		/// Gets text style id in current drawing.
		/// </summary>
		/// <param name="textStyle">The text style.</param>
		/// <returns>text style object id</returns>
		public ObjectId GetTextStyleId(TextStyle? textStyle)
		{
			// The database provider is passed on each call instead of a resolved database, so the
			// id is looked up in whichever drawing is current at call time, not at construction.
			// A text without a style takes the drawing's current one.
			return textStyle.HasValue
				? _textStyleToObjectIdConverter.Convert(_entityDatabaseProvider, textStyle.Value)
				: _entityDatabaseProvider.GetDatabase().GetCurrentTextStyleId();
		}
	}
}
