/*
 * Holds a host title and port label; None holds two empty strings.
 */
namespace Prisarix.ObjectLib.ASU.Db.Wiring.Modules;

public readonly record struct ConnectorHost(
    string Title,
    string PortLabel
       )
{
    public static ConnectorHost None { get; } = new(string.Empty, string.Empty);
} 
