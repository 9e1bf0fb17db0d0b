/*
 * Three priority levels for block registrations, from lowest to highest.
 */
namespace Eldeza.Pipeline;

public enum BlockPriority
{
    BelowNormal = 0, Normal = 1, AboveNormal = 2
}
