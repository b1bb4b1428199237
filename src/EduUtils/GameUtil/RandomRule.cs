using System.Collections.Generic;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// The blocked values of a Randomizer's range min..max.
    /// </summary>
    public class RandomRule
    {
        private int _min;
        private int _max;
        private List<int> _blocked = new List<int>();
        private int _lastBlock = -1;

        internal RandomRule(int min, int max)
        {
            _min = min;
            _max = max;
        }

        public void addBlock(int value)
        {
            if (!_blocked.Contains(value))
            {
                _blocked.Add(value);
            }
            _lastBlock = value;
        }

        public void removeBlock(int value)
        {
            _blocked.Remove(value);
        }

        /// <summary>
        /// Frees every value; the last block is kept.
        /// </summary>
        public void Reset()
        {
            _blocked.Clear();
        }

        public bool hasNumbersLeft()
        {
            return getFreeValues().Count > 0;
        }

        /// <summary>
        /// The last value blocked by a draw or by addBlock, -1 before any.
        /// </summary>
        public int getLastBlock()
        {
            return _lastBlock;
        }

        internal List<int> getFreeValues()
        {
            List<int> free = new List<int>();
            for (int i = _min; i <= _max; i++)
            {
                if (!_blocked.Contains(i))
                {
                    free.Add(i);
                }
            }
            return free;
        }
    }
}
