namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// Additional data of a traversal whose nodes carry none.
/// </summary>
public readonly struct EmptyAdditionalData;
