/*
 * Packs a license's trial-run counter and eleven option values into one 32-bit `BitVector32` built
 * from two 16-bit words. `data1` becomes the high word and `data2` the low word.
 */
using System.Collections.Specialized;

namespace ValleVex.Licensing
{
    public class LicenseBitVector 
    {
        private BitVector32 _licenseBitVector;
        /// <summary>
        /// A mask of 1023 gives the lowest 10 bits, so the counter ranges from 0 to 1023; the
        /// setter keeps only those bits of a larger value.
        /// </summary>
        private readonly BitVector32.Section _trialRunsLeftSection = BitVector32.CreateSection(1023);
        private readonly BitVector32.Section[] _optionSections = new BitVector32.Section[11];

        public LicenseBitVector(ushort data1, ushort data2)
        {
            int data = data1;
            data <<= 16;
            data += data2;
            _licenseBitVector = new BitVector32(data);
            CreateOptionSections();
        }

        private void CreateOptionSections()
        {
            // Each option takes 2 bits (values 0 to 3) above the previous section. Option 10 sits
            // at bits 10–11 and option 0 at bits 30–31, filling all 32 bits. For example, `data1`
            // = 1 and `data2` = 5 give 5 trial runs and option 7 = 1.
            _optionSections[10] = BitVector32.CreateSection(3, _trialRunsLeftSection);
            for (int i = 9; i >= 0; i--)
            {
                _optionSections[i] = BitVector32.CreateSection(3, _optionSections[i + 1]);
            }
        }

        public ushort LeastSignificantBits
        {
            get
            {
                // Every access locks the instance so reads and read-modify-write steps from
                // different threads do not interleave.
                lock (this)
                {
                    return (ushort) (_licenseBitVector.Data & 0xffff);
                }
            }
        }

        public ushort MostSignificantBits
        {
            get
            {
                lock (this)
                {
                    return (ushort) (_licenseBitVector.Data >> 16);
                }
            }
        }

        public ushort TrialRunsLeft
        {
            get
            {
                lock (this)
                {
                    return (ushort)_licenseBitVector[_trialRunsLeftSection];
                }
            }

            set
            {
                lock (this)
                {
                    _licenseBitVector[_trialRunsLeftSection] = value;
                }
            }
        }

        public int GetOptionValue(int optionNumber)
        {
            lock (this)
            {
                // `optionNumber` must be 0 to 10, or the array index throws.
                var section = _optionSections[optionNumber];
                return _licenseBitVector[section];
            }
        }

        public void DecreaseTrialRunsLeft()
        {
            lock (this)
            {
                --_licenseBitVector[_trialRunsLeftSection];
            }
        }

        public void SetOptionValue(int optionNumber, int value)
        {
            lock (this)
            {
                var section = _optionSections[optionNumber];
                _licenseBitVector[section] = value;
            }
        }
    }
}
