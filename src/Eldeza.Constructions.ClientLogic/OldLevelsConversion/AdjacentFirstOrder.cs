/*
 * Hands out indices from 0 to count minus 1, each at most once. Indices marked adjacent and not
 * yet taken go first, smallest first. When none are pending, the lowest untaken index comes next.
 */
namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

/// <summary>
///   Selects positions one by one.
///   Takes the minimal adjacent position if any, otherwise the first position not taken yet.
/// </summary>
internal sealed class AdjacentFirstOrder
{
   internal AdjacentFirstOrder(int count)
      => _isTaken = new bool[count];


   internal bool TryTakeNext(out int position)
   {
      if(_takenCount == _isTaken.Length)
      {
         position = 0;
         return false;
      }
      if(_adjacentPositions.Count > 0)
      {
         position = _adjacentPositions.Min;
         _adjacentPositions.Remove(position);
      }
      else
      {
         // The cursor only passes taken indices and a taken index never becomes free again. A
         // taken count below the length therefore leaves an untaken index at or after the cursor,
         // and the loop stops inside the array.
         while(_isTaken[_firstRemainingPosition])
            ++_firstRemainingPosition;
         position = _firstRemainingPosition;
      }
      _isTaken[position] = true;
      ++_takenCount;
      return true;
   }


   internal void MarkAdjacent(int position)
   {
      if(!_isTaken[position])
         _adjacentPositions.Add(position);
   }


   private readonly bool[] _isTaken;
   private readonly SortedSet<int> _adjacentPositions = [];
   private int _firstRemainingPosition;
   private int _takenCount;
}
