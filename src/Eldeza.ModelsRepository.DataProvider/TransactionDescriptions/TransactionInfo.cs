using Eldeza.DataEnum;

namespace Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

/// <summary>
/// Read-only value type: both fields are set only in the constructor, and a default instance holds
/// default values for both.
/// </summary>
public readonly struct TransactionInfo
{
    #region Constructors and destructor

    /// <summary>
    ///     Конструктор.
    /// </summary>
    /// <param name="description">Описание транзакции.</param>
    /// <param name="mode">Режим транзакции.</param>
    public TransactionInfo(TransactionDescription description, TransactionMode mode)
    {
        Description = description;
        Mode        = mode;
    }

    #endregion


    #region Public properties

    /// <summary>
    ///     Описание транзакции.
    /// </summary>
    public TransactionDescription Description { get; }

    /// <summary>
    ///     Режим транзакции.
    /// </summary>
    public TransactionMode Mode { get; }

    #endregion
}
