namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// The block's position in the pipeline's build order; diagnostics tell blocks of one name apart by
/// it.
/// </summary>
internal interface IBlockOrderNumberProvider
{
    int OrderNumber { get; set; }
}
