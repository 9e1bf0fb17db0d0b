  /*
   * Declares a builder that produces an ObjectDescription from selected-object description data
   * and the current set of selection tuples.
   */
  using Eldeza.ModelsRepository.DataCache.PropertyPage;
  using Eldeza.PropertyPage.Interfaces;
  using System.Collections.Generic;

  namespace Eldeza.ModelsRepository.PropertyPage
  {
    public interface IFamilyDescriptionBuilder
    {
      ObjectDescription Build(SelectedObjectsDescriptionData objectsDescriptionData, IReadOnlySet<SelectionSetTuple> currentSelectionSetTuples);
    }

  }
