using System;

namespace Eldeza.TableView;

/// <summary>
/// Validation flags of a table row group; the validators OR them in, and the zero value means
/// the row is valid.
/// </summary>
[Flags]
public enum RowFieldValidationStatus
{
    None = 0,

    Valid = None,

    /// <summary>
    /// An instance stands in more than one leaf group.
    /// </summary>
    Duplication = 1,

    /// <summary>
    /// The group holds instances the standard group does not.
    /// </summary>
    UnnecessaryElements = 2,

    /// <summary>
    /// The group is to be dropped from the table.
    /// </summary>
    DeleteThisGroup = 4,
}
