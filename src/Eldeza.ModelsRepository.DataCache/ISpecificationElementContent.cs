using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.CommonValueObjects;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные, необходимые для каждого сформированного элемента спецификации (листа документации)
/// </summary>
public interface ISpecificationElementContent : IDataWithInnerEntries
{
    /// <summary>
    ///     Данные семейства SpecificationProductManufacturer, а именно предприятие, указанное в свойствах лицензии
    /// </summary>
    IProductManufacturer? SpecificationProductManufacturer { get; }

    /// <summary>
    ///     Данные типа SpecificationProject, а именно краткое название проекта по разработке документации
    /// </summary>
    ISpecificationProject? SpecificationProject { get; }

    /// <summary>
    ///     Данные типа ProductInformation, а именно краткое описание текущего чертежа
    /// </summary>
    IProductInformation? ProductInformation { get; }

    /// <summary>
    ///     Данные типа SpecificationChapter, а именно краткое название раздела соответствующего чертежа
    /// </summary>
    CustomEnumValue SpecificationChapter { get; }

    /// <summary>
    ///     Краткое описание, содержащее общий перечень изделий спецификации
    /// </summary>
    string SpecificationDescription { get; }

    /// <summary>
    ///     Тип пропорции, определяющий, является ли текущий формируемый элемент спецификации 
    ///     (лист документации) одним из последовательных элементов спецификации 
    ///     (последний может на половину листа заполняться информацией для различных изделий) 
    ///     или последний элемент спецификации, который может состоять из одного или более изделий, удовлетворяющих следующим условиям: 
    ///     множество всех изделий, включённых в лист документации такого типа, имеет неизменяемый порядок следования относительно 
    ///     аналогичного множество изделий следующего за ним листа документации, следующий идёт после всех типов документации "Specification"
    /// </summary>
    ElementProportion Proportion { get; }
}
