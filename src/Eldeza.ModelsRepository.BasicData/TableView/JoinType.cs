using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    /// <summary>
    /// Тип связи между ячейками
    /// </summary>
    [DataEnum("04495ECF-1B33-4478-8F97-D571CA5B03B6")]
    [LocalizeEnum(typeof(Strings), nameof(Strings.JoinType))]
    public enum JoinType
    {
        /// <summary>
        /// Выводить значение
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.OutputTheValue))]
        OutputTheValue = 0,

        /// <summary>
        /// Суммировать 
        /// </summary>
        [DataEnumConstantName(2)]
        [LocalizeEnumMember(nameof(Strings.SumUp))]
        Sum = 2,

        /// <summary>
        /// Выдавать количество
        /// </summary>
        [DataEnumConstantName(3)]
        [LocalizeEnumMember(nameof(Strings.Count))]
        Count = 3
    }
}
