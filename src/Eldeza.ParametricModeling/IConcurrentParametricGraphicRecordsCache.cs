using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ParametricModeling;

/// <summary>
/// Concurrent storage for <see cref="ParametricGraphicKey"/>-<see cref="ParametricGraphicValue"/> pairs.
/// </summary>
internal interface IConcurrentParametricGraphicRecordsCache
{
	/// <summary>
	/// Attempts to get value by key.
	/// </summary>
	bool TryGetValue ( ParametricGraphicKey key, [ MaybeNullWhen ( false ) ] out ParametricGraphicValue value );

	/// <summary>
	/// Adds or updates value.
	/// </summary>
	void Add ( ParametricGraphicKey key, ParametricGraphicValue value );
}
