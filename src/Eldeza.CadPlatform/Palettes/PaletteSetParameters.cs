/*
 * Immutable size, position and docking settings for a palette set. Docking modes come through a
 * constructor, while the three flags and the size use init setters with defaults, so callers
 * override only what differs. For example, new PaletteSetParameters { Width = 400 } keeps Height
 * 600, docking Left and all three flags true.
 */
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadPlatform.Palettes
{
	[DocumentClass("Параметры палитры.", "Класс для предоставления информации о размерах и положении палитры.")]
	public sealed class PaletteSetParameters
	{
		/// <summary>
		/// Default: docked Left, with Right, Top and Bottom as the extra allowed modes.
		/// </summary>
		public PaletteSetParameters() : this(PaletteSetDockingMode.Left,
			new[]
			{
				PaletteSetDockingMode.Right, PaletteSetDockingMode.Top, PaletteSetDockingMode.Bottom,
			})
		{
		}

		[DocumentProperty("Свойство, отвечающее за возможность пользователю скрыть палитру.")]
		public bool EnableHideButton { get; init; } = true;

		[DocumentProperty("Свойство, отвечающее за возможность пользователю дополнительно пролистывать вкладки.")]
		public bool EnableRolling { get; init; } = true;

		[DocumentProperty("Свойство, отвечающее за возможность пользователю вызывать основное меню палитры.")]
		public bool EnablePropertiesButton { get; init; } = true;

		[DocumentProperty("Свойство, отвечающее за ширину.")]
		public int Width { get; init; } = 300;

		[DocumentProperty("Свойство, отвечающее за высоту.")]
		public int Height { get; init; } = 600;

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для конструирования.")]
		public PaletteSetParameters(PaletteSetDockingMode defaultPosition,
			PaletteSetDockingMode[] additionalDockingModes)
		{
			// The array reference is stored as is, not copied, so later changes the caller makes
			// to that array show through AdditionalDockingModes.
			Guard.ThrowIf.Argument.IsNull(additionalDockingModes, nameof(additionalDockingModes));
			AdditionalDockingModes = additionalDockingModes;
			DefaultPosition = defaultPosition;
		}

		[DocumentProperty("Дополнительные варианты док-режимов.")]
		public PaletteSetDockingMode[] AdditionalDockingModes { get; }

		[DocumentProperty("Док-режим по умолчанию.")]
		public PaletteSetDockingMode DefaultPosition { get; }
	}
}
