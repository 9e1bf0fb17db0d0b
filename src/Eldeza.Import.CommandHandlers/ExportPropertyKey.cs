/*
 * Pairs a property set name with a property name as one key compared by value.
 */
namespace Eldeza.Import.CommandHandlers;

internal readonly record struct ExportPropertyKey( string PropertySetName, string PropertyName );
