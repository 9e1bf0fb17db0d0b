namespace Eldeza.ModelsRepository.BasicData.Common.Attributes;

/// <summary>
/// Фрагмент данных экземпляра изделия, получаемый через обозреватель экземпляра изделия.
/// </summary>
public interface IProductInstanceFragment;
