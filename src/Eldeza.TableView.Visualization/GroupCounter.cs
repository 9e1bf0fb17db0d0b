/*
 * Value pairing a counter's instance id with its name.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization;

public readonly record struct GroupCounter(
    InstanceId Id,
    string Name
    );
