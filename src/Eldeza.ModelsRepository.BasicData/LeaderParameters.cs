namespace Eldeza.ModelsRepository.BasicData;




/// <summary>
/// Pairs the position of a leader line with its type; values are stored as given, with no
/// validation.
/// </summary>
public sealed class LeaderParameters
{
    #region Constructors

    /// <summary>
    ///   Constructor
    /// </summary>
    /// <param name = "globalPositionParameters"> global leader position parameters </param>
    public LeaderParameters(LeaderPositionParameters globalPositionParameters, LeaderType leaderType)
    {
        Type = leaderType;
        GlobalPositionParameters = globalPositionParameters;
    }

    #endregion
    #region Public Members

    /// <summary>
    ///   Global leader position parameters
    /// </summary>
    public LeaderPositionParameters GlobalPositionParameters { get; }

    /// <summary>
    ///   Leader type
    /// </summary>
    public LeaderType Type { get; }

    #endregion
}
