/*
 * Carries the payload of a selection change: the id of the consumer the selection belongs to and
 * the set of selection tuples. Only the set has to be non-null.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.PropertyPage;

public sealed class SelectedObjectsChangedEventArgs : EventArgs
{
  public SelectedObjectsChangedEventArgs(
    InstanceId descriptionConsumerId,
    IReadOnlySet<SelectionSetTuple> selectionSetTuples)
  {
    // Only the set is checked here; the consumer id is stored as given.
    Precondition.Require(selectionSetTuples);

    DescriptionConsumerId = descriptionConsumerId;
    SelectionSetTuples = selectionSetTuples;
  }

  public InstanceId DescriptionConsumerId { get; }

  public IReadOnlySet<SelectionSetTuple> SelectionSetTuples { get; }
}
