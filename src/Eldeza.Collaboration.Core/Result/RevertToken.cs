/*
 * Identifies a registered operation by its sequence number; equality and hash code depend only on
 * that number.
 */
using System;

namespace Eldeza.Collaboration.Core.Result
{
    internal readonly struct RevertToken : IEquatable<RevertToken> //чтоб не множить записи о событиях, которые более ранние() и изменяемые объекты уже откачены(или откатываются?)
    {
        private readonly int _sequenceNumber;

        public RevertToken(int sequenceNumber)
        {
            _sequenceNumber = sequenceNumber;
        }
        
        public bool Equals(RevertToken other)
        {
            return _sequenceNumber == other._sequenceNumber;
        }

        public override bool Equals(object obj)
        {
            // Null and objects of other types are never equal. A boxed RevertToken is compared by
            // its number.
            if (obj is null)
                return false;

            return obj is RevertToken token && Equals(token);
        }

        public override int GetHashCode()
        {
            // Equal tokens share a number, so the number itself serves as a consistent hash.
            return _sequenceNumber;
        }
    }
}
