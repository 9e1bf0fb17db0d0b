using System.Windows.Input;
using Eldeza.Cloning.Data;
using Eldeza.Windows.Input;
 
namespace Eldeza.ImportToProject.Visualization
{
    /// <summary>
    /// Модель представления окна, выбирающего стратегию перезагрузки.
    /// </summary>
    internal sealed class ReimportStrategySelectionViewModel : IReimportStrategySelectionViewModel
    {
        public ReimportStrategySelectionViewModel()
        {
            // Each command only records the choice; closing the window and reading the result is
            // left to the window and the requester.
            OnCleanReimport = new DelegateCommand(_ => ReimportStrategy = Cloning.Data.ReimportStrategy.Reimport);
            OnRestore = new DelegateCommand(_ => ReimportStrategy = Cloning.Data.ReimportStrategy.ReimportWithTransparentDeprecatedRestore);
            // For a nullable enum, default is null, so Cancel clears any earlier choice rather
            // than selecting the enum's zero value.
            OnCancel = new DelegateCommand(_ => ReimportStrategy = default);
        }

        /// <summary>
        /// Команда очищающей перезагрузки.
        /// </summary>
        public ICommand OnCleanReimport { get; }
        
        /// <summary>
        /// Команда восстановления связей бесхозных объектов.
        /// </summary>
        public ICommand OnRestore { get; }
        
        /// <summary>
        /// Команда отмены.
        /// </summary>
        public ICommand OnCancel { get; }

        /// <summary>
        /// Выбранная стратегия перезагрузки.
        /// </summary>
        public ReimportStrategy? ReimportStrategy { get; private set; }
    }
}
