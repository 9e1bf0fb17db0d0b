/*
 * View model behind the new-construction dialog. It holds the chosen kind, name and number and
 * raises PropertyChanged for each change. It also exposes CanCreate, which turns true once the
 * name has non-whitespace text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.Constructions.ClientCommands.AddNewConstruction
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentCreateConstructionViewModel : IConcurrentCreateConstructionViewModel
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Starts as Building, matching the first entry of KindsInDialogOrder.
        /// </summary>
        private ConstructionKind _kind = ConstructionKind.Building;
        private string _constructionName = string.Empty;
        private string _constructionNumber = string.Empty;

        /// <summary>
        /// The list order is the order shown in the combo box; Building comes first and is also the
        /// default kind.
        /// </summary>
        private static readonly IReadOnlyList<ConstructionKind> KindsInDialogOrder =
            new[] { ConstructionKind.Building, ConstructionKind.BuildingSection, ConstructionKind.Level, ConstructionKind.Custom };

        public IReadOnlyList<ConstructionKind> Kinds => KindsInDialogOrder;

        public ConstructionKind Kind
        {
            get => _kind;
            // Raises PropertyChanged even when the assigned value equals the current one.
            set
            {
                _kind = value;
                OnPropertyChanged(nameof(Kind));
            }
        }

        public string ConstructionName
        {
            get => _constructionName;
            set
            {
                // Null is rejected, so the field stays non-null; an empty string is allowed.
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _constructionName = value;
                OnPropertyChanged(nameof(ConstructionName));
                // CanCreate is derived from the name, so it is announced here by its explicit
                // name, because CallerMemberName would only supply ConstructionName.
                OnPropertyChanged(nameof(CanCreate));
            }
        }

        public string ConstructionNumber
        {
            get => _constructionNumber;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _constructionNumber = value;
                OnPropertyChanged(nameof(ConstructionNumber));
            }
        }

        /// <summary>
        /// For example, a name of "   " gives false and " A " gives true; the number plays no part.
        /// </summary>
        public bool CanCreate => !string.IsNullOrWhiteSpace(_constructionName);

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
