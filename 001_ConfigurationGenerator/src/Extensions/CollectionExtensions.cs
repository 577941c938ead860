using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Configuration.Generator.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Splits enumerable into chunks of given <paramref name="chunkSize"/>.
        /// </summary>
        /// <returns>Collection of collections of given size; the last one holds the remainder.</returns>
        public static ICollection<T[]> Split<T>(this IEnumerable<T> enumerable, int chunkSize)
        {
            var array = enumerable.ToArray();
            int splitCount = (array.Length + chunkSize - 1) / chunkSize;

            var chunks = new Collection<T[]>();

            var arrayCounter = 0;
            for (int i = 0; i < splitCount; i++)
            {
                var splitArray = new T[Math.Min(chunkSize, array.Length - arrayCounter)];
                for (int j = 0; j < splitArray.Length; j++)
                {
                    splitArray[j] = array[arrayCounter];
                    arrayCounter++;
                }

                chunks.Add(splitArray);
            }

            return chunks;
        }

        /// <summary>
        /// Adds elements of newCollection that baseCollection does not contain yet.
        /// </summary>
        public static void AddIfNew<T>(this ICollection<T> baseCollection, IEnumerable<T> newCollection)
        {
            foreach (var element in newCollection)
            {
                if (!baseCollection.Contains(element))
                {
                    baseCollection.Add(element);
                }
            }
        }

        /// <summary>
        /// Replaces element with given element.
        /// </summary>
        public static void Replace<T>(this IList<T> list, T objectToReplace, T replacement)
        {
            var index = list.IndexOf(objectToReplace);
            list[index] = replacement;
        }
    }
}
