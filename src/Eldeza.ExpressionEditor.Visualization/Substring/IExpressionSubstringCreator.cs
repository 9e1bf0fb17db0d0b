namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
/// Creates the expression pieces of one kind from their arguments.
/// </summary>
public interface IExpressionSubstringCreator<in TArgs, out TSubstring>
    where TSubstring : IExpressionSubstring
{
    TSubstring Create(TArgs condition);

    /// <summary>
    /// The piece for arguments that refer to something unavailable.
    /// </summary>
    TSubstring CreateWithError(TArgs condition);
}
