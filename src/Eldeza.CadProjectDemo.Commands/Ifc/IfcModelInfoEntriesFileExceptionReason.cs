/*
 * Reasons the IFC model info entries file can fail: corrupted, or not accessible.
 */
namespace Eldeza.CadProjectDemo.Commands.Ifc;

public enum IfcModelInfoEntriesFileExceptionReason
{
    FileCorrupted,
    FileNotAccessible
}
