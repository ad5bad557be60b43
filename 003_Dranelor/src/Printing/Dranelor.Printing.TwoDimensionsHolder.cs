/*
 * Stores objects in a fixed-size grid where out-of-range writes return false and out-of-range
 * reads return null instead of throwing.
 */
namespace Dranelor.Printing {
    public class TwoDimensionsHolder
    {
        object[,] holder;
        
        public TwoDimensionsHolder(int SizeX, int SizeY)
        {
            holder = new object[SizeX, SizeY];
        }

        /// <summary>
        /// A negative size throws here, because only the get and put methods catch exceptions.
        /// </summary>
        public TwoDimensionsHolder(long SizeX, long SizeY) {
            holder = new object[SizeX, SizeY];
        }

        private object getItem(long x, long y) {
            return holder[x, y];
        }

        public bool putItem(object obj,long x, long y) {
            try
            {
                holder[x, y] = obj;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Null also comes back for a cell never written, so callers cannot tell an empty cell from
        /// a bad index.
        /// </summary>
        public object TryGetItem(long x, long y) {
            try
            {
                return getItem(x, y);
            }
            catch
            {
                return null;
            }
        }

    }
}
