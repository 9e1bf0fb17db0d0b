using System.ComponentModel;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductCategorization.Ui;

namespace Eldeza.CadLevel.Commands.ViewModels
{
    /// <summary>
    /// The add level dialog's data: the level products to choose from, the chosen one, and the new
    /// level's number and name.
    /// </summary>
    public interface IConcurrentAddLevelViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The project's and the standard level products.
        /// </summary>
        ProjectAndStandardProductCollection AllLevelProducts { get; }

        /// <summary>
        /// The level product to insert; null when none is chosen.
        /// </summary>
        CategorizedProduct? SelectedLevelProduct { get; set; }

        /// <summary>
        /// The new level's name.
        /// </summary>
        string LevelName { get; set; }

        /// <summary>
        /// The new level's number.
        /// </summary>
        string LevelNumber { get; set; }
    }
}
