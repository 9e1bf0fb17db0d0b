/*
 * Shows a commit status as localized text through a shared enum converter; only the forward
 * direction is supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Eldeza.Localization;

namespace Eldeza.Collaboration.Visualization;

internal sealed class CommitStatusConverter : IValueConverter
{
	private readonly IConcurrentLocalizedConverter _concurrentLocalizedEnumConverter;

	public CommitStatusConverter()
	{
		// Each converter instance creates its own localized converter, once, in the constructor.
		_concurrentLocalizedEnumConverter = new ConcurrentLocalizedEnumConverter<CommitStatus>();
	}

	public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
	{
		// A value that is not a CommitStatus, including null, yields null.
		if ( value is not CommitStatus commitStatus )
			return null;
		return _concurrentLocalizedEnumConverter.Convert( commitStatus );
	}

	public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
	{
		throw new NotSupportedException();
	}
}
