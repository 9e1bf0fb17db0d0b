/*
 * Turns a branch id into a solid brush for the commit graph, using a fixed palette that can be
 * darkened. A null value gets a fixed fallback brush. The brush for a given branch and kind never
 * changes, so the same branch keeps the same color on every redraw.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Eldeza.Collaboration.VCS;

namespace Eldeza.Collaboration.Visualization;

public sealed class BranchIdToBrushConverter : IValueConverter
{
	/// <summary>
	/// Thirteen palette entries; ids are spread over them by remainder, so branches thirteen apart
	/// share a color.
	/// </summary>
	private static readonly Color[] Colors =
	{
		Color.FromRgb( 0xFF, 0xBF, 0x00 ),
		Color.FromRgb( 0x99, 0x66, 0xCC ),
		Color.FromRgb( 0xDC, 0xB4, 0x96 ),
		Color.FromRgb( 0x7F, 0xFF, 0xD4 ),
		Color.FromRgb( 0x00, 0x7F, 0xFF ),
		Color.FromRgb( 0xCD, 0x7F, 0x32 ),
		Color.FromRgb( 0xDC, 0x14, 0x3C ),
		Color.FromRgb( 0x00, 0xA8, 0x6B ),
		Color.FromRgb( 0xFF, 0x00, 0xAF ),
		Color.FromRgb( 0x00, 0x00, 0x80 ),
		Color.FromRgb( 0x80, 0x80, 0x00 ),
		Color.FromRgb( 0xFF, 0x45, 0x00 ),
		Color.FromRgb( 0x00, 0xFF, 0x7F )
	};

	public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
	{
		if ( value is null )
			return new SolidColorBrush( Color.FromRgb( 0x9B, 0xAA, 0xC8 ) );
		// A value or parameter of the wrong type yields null rather than a brush.
		if ( value is not BranchId id || parameter is not ColorKind colorKind )
			return null;

		int index = Math.Abs( id.PersistInt );
		// Example: PersistInt -15 gives index 15, and 15 % 13 = 2, so the third entry is used.
		Color color = Colors[ index % Colors.Length ];
		// Dark lowers each channel by 50 and stops at 0, so 0xFF becomes 205 and 0x32 becomes 0.
		if ( colorKind == ColorKind.Dark )
			color = Color.FromRgb( (byte)Math.Max( color.R - 50, 0 ), (byte)Math.Max( color.G - 50, 0 ),
				(byte)Math.Max( color.B - 50, 0 ) );

		return new SolidColorBrush( color );
	}

	public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
	{
		throw new NotSupportedException();
	}
}
