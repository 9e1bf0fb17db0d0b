/*
 * Immutable name and value pair of strings, with value equality.
 */
namespace Eldeza.ParametricModeling;

public record struct ParametricGraphicKeyVariable(string Name, string Value);
