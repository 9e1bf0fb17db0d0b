/*
 * A directed edge from Begin to End, compared by value.
 */
using System;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;

internal sealed record Edge<T>(Vertex<T> Begin, Vertex<T> End) where T: IEquatable<T>;
