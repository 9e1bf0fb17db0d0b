/*
 * Turns a commit status into the vertices of a marker shape centered on the origin. Local commits
 * get a rhombus; published and special commits get an octagon. Any other status throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Eldeza.Collaboration.Visualization;

internal sealed class CommitStatusToPointsConverter : IValueConverter
{
	public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
	{
		// The parameter must be a boxed int; a string such as a plain XAML attribute value fails
		// the match and yields null.
		if ( value is not CommitStatus commitStatus || parameter is not int length )
			return null;

		return commitStatus switch
		{
			CommitStatus.Local => CreateRhombus( length ),
			CommitStatus.Published => CreateOctagon( length ),
			CommitStatus.Special => CreateOctagon( length ),
			_ => throw new ArgumentOutOfRangeException( nameof( value ), value, null )
		};
	}

	public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Four points on the axes, each at distance maxLength from the center.
	/// </summary>
	private static PointCollection CreateRhombus( int maxLength )
	{
		return new PointCollection( new List<Point>
		{
			new( 0, maxLength ),
			new( maxLength, 0 ),
			new( 0, -maxLength ),
			new( -maxLength, 0 )
		} );
	}

	private static PointCollection CreateOctagon( int maxLength )
	{
		// Diagonal vertices sit at 0.75 of maxLength on each axis; for length 8 they are (6,6),
		// (6,-6), (-6,-6) and (-6,6).
		double cos = maxLength * .75;
		return new PointCollection( new List<Point>
		{
			new( 0, maxLength ),
			new( cos, cos ),
			new( maxLength, 0 ),
			new( cos, -cos ),
			new( 0, -maxLength ),
			new( -cos, -cos ),
			new( -maxLength, 0 ),
			new( -cos, cos )
		} );
	}
}
