/*
 * Stores a set of feature ids as the bits of one 64-bit mask, where id n is bit n.
 */
using System.Collections.Generic;

namespace Configuration.Generator
{
    public sealed class FeatureCollection
    {
        private ulong _features;

        public bool IsEmpty => _features == 0;

        public IEnumerable<int> GetFeatures()
        {
            // Yields set bit indexes in ascending order, e.g. a mask of 10 (binary 1010) yields 1
            // and 3; being an iterator, it copies the mask only when enumeration begins.
            var features = _features;
            for (int i = 0; i < sizeof(ulong) * 8; i++)
            {
                ulong featureNumber = 1UL << i;
                if ((features & featureNumber) != 0)
                {
                    yield return i;
                }
            }
        }

        public bool HasFeature(int id)
        {
            // C# masks a ulong shift count to its low six bits, so ids act modulo 64, e.g. 65
            // addresses bit 1; the same holds for Enable and Disable.
            ulong featureId = 1UL << id;
            return (_features & featureId) != 0;
        }

        public void Clear()
        {
            _features = 0;
        }

        public void EnableAll()
        {
            // Sets all 64 bits, so GetFeatures then yields 0 through 63.
            _features = ulong.MaxValue;
        }

        public void Enable(int id)
        {
            _features |= (1UL << id);
        }

        public void Disable(int id)
        {
            _features &= ~(1UL << id);
        }

        public void Set(int id, bool value)
        {
            if (value)
            {
                Enable(id);
            }
            else
            {
                Disable(id);
            }
        }

        public void Set(ulong features)
        {
            _features = features;
        }
    }
}
