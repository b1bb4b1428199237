using System.Collections;
using System.Collections.Generic;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Draws values without repeats: a drawn value is blocked until every value has been drawn,
    /// then the next draw refills the pool.
    /// </summary>
    public class Randomizer
    {
        private RandomRule _randomRule;
        private bool _noImmediateRepeat;
        private bool _hasDrawn;
        private int _lastDraw;

        public RandomRule randomRule
        {
            get { return _randomRule; }
        }

        /// <summary>
        /// Draws the indices of items. With noImmediateRepeat a draw never gives the previous
        /// draw again while another index is free.
        /// </summary>
        public Randomizer(ICollection items, bool noImmediateRepeat = true) : this(0, items.Count - 1)
        {
            _noImmediateRepeat = noImmediateRepeat;
        }

        /// <summary>
        /// Draws the values min..max, both included.
        /// </summary>
        public Randomizer(int min, int max)
        {
            _randomRule = new RandomRule(min, max);
            _noImmediateRepeat = true;
        }

        public int getRandom(bool block = true)
        {
            if (!_randomRule.hasNumbersLeft())
            {
                _randomRule.Reset();
            }

            List<int> free = _randomRule.getFreeValues();
            if (_noImmediateRepeat && _hasDrawn && free.Count > 1)
            {
                free.Remove(_lastDraw);
            }

            int value = free[UnityEngine.Random.Range(0, free.Count)];
            if (block)
            {
                _randomRule.addBlock(value);
            }
            _lastDraw = value;
            _hasDrawn = true;
            return value;
        }
    }
}
