/*
 * Record pairing a class name with its full name; the one-argument form reuses it.
 */
namespace Eldeza.IfcMapping.Visualization;

public sealed record IfcClassInfo(string Name, string FullName)
{
	public IfcClassInfo(string name) : this(name, name) => Guard.ThrowIf.Argument.IsNull(name);
}
