using Prisarix.PipingDB.CalcData;
using Prisarix.WS.Model;

namespace Prisarix.PipingDB
{
    /// <summary>
    /// Maps material and inner-cover enum values to pipe kinds held in the pipeline library.
    /// </summary>
    public interface IWsPipeKindService
    {
        /// <summary>
        /// Получить объект трубы из библиотеки трубопроводов по типу материала
        /// </summary>
        /// <param name="material">индекс материала трубы</param>
        SewerPipeKind GetSwPipeKind(WsPipeMaterial material);

        /// <summary>
        /// Получить вид, материал, внутреннее покрытие трубы по старому виду трубы
        /// </summary>
        void GetPipeTypeParamsByOldSort(string oldSort, out WsPipeType pipeType, out WsPipeMaterial pipeMaterial, out WsPipeInnerCover pipeInnerCover);

        /// <summary>
        /// Получить объект трубы из библиотеки трубопроводов по типу материала и внтреннему покрытию
        /// </summary>
        /// <param name="material">индекс материала трубы</param>
        /// <param name="innerCover">индекс внутреннего материала трубы</param>
        WSPipeKind GetWsPipeKind(WsPipeMaterial material, WsPipeInnerCover innerCover);

        void Load();
        
        string FolderName { get; set; }

    }
}
