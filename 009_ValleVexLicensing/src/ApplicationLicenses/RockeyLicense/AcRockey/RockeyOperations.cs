/*
 * Wraps one Rockey driver object, local or network, behind IRockeyOperations. FindNextKey builds a
 * list of driver positions where keys were found, and OpenKey maps an index in that list to its
 * position and opens it; the read and write calls then use the handle from the last open, so a key
 * must be opened first. CloseKey and MoveToNextKey share the open flag, so closing twice makes
 * only one driver call.
 */
using System.Collections.Generic;

namespace ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey
{
    /// <summary>
    /// IRockeyOperations on a local or a network Rockey; keeps the position in the list of
    /// attached keys and the handle of the open key.
    /// </summary>
    public class RockeyOperations : IRockeyOperations
    {
        private readonly IRockey4nd _rockey;
        /// <summary>
        /// Set only by the network constructor; Login uses it.
        /// </summary>
        private readonly AcNetRockey4nd _netRockey;
        private readonly List<int> _foundKeyIndices = new List<int>();
        /// <summary>
        /// Driver position of the current key; a first search starts from it, so after
        /// MoveToNextKey the search resumes past the previous key.
        /// </summary>
        private int _currentKeyIndex;
        private int _nextSearchIndex;
        private ushort _handle;
        private bool _isOpen;

        public RockeyOperations(AcRockey4nd rockey)
        {
            _rockey = rockey;
        }

        public RockeyOperations(AcNetRockey4nd netRockey)
        {
            _rockey = netRockey;
            _netRockey = netRockey;
        }

        public uint HardwareId { get; private set; }

        /// <summary>
        /// Logs in to the license server of a network Rockey; the ini file names the server.
        /// </summary>
        public RockeyErrorCode Login(string iniPathname)
        {
            return new RockeyErrorCode(_netRockey.Login(iniPathname));
        }

        public RockeyErrorCode FindNextKey(bool first)
        {
            if (first)
            {
                _foundKeyIndices.Clear();
                // Example: after OpenKey(0) on position 0 and then MoveToNextKey, _currentKeyIndex
                // is 1, so FindNextKey(true) searches from position 1 and records it as list index
                // 0.
                _nextSearchIndex = _currentKeyIndex;
            }

            // A failed search leaves the list, the next position and HardwareId as they were.
            var error = _rockey.Find(_nextSearchIndex, out var hardwareId);
            if (error == Ry4ErrCode.ERR_SUCCESS)
            {
                _foundKeyIndices.Add(_nextSearchIndex);
                _nextSearchIndex++;
                HardwareId = hardwareId;
            }

            return new RockeyErrorCode(error);
        }

        public RockeyErrorCode OpenKey(int index)
        {
            // Closes any open key before its handle is replaced by the new one.
            CloseKey();
            _currentKeyIndex = _foundKeyIndices[index];
            var error = _rockey.Open(_currentKeyIndex, out _handle);
            _isOpen = error == Ry4ErrCode.ERR_SUCCESS;
            return new RockeyErrorCode(error);
        }

        public bool MoveToNextKey()
        {
            CloseKey();
            _currentKeyIndex++;
            return _rockey.Find(_currentKeyIndex, out _) == Ry4ErrCode.ERR_SUCCESS;
        }

        /// <summary>
        /// Succeeds without a call when no key is open.
        /// </summary>
        public RockeyErrorCode CloseKey()
        {
            if (!_isOpen)
            {
                return new RockeyErrorCode(Ry4ErrCode.ERR_SUCCESS);
            }

            _isOpen = false;
            return new RockeyErrorCode(_rockey.Close(_handle));
        }

        public RockeyErrorCode ReadWords(int wordOffset, ushort[] words)
        {
            return new RockeyErrorCode(_rockey.Read(_handle, wordOffset, words));
        }

        public RockeyErrorCode WriteWords(int wordOffset, ushort[] words)
        {
            return new RockeyErrorCode(_rockey.Write(_handle, wordOffset, words));
        }

        public RockeyErrorCode ReadModule(int module, out ushort value)
        {
            return new RockeyErrorCode(_rockey.ReadModule(_handle, module, out value));
        }

        public RockeyErrorCode WriteModule(int module, ushort value, bool canBeDecreased)
        {
            return new RockeyErrorCode(_rockey.WriteModule(_handle, module, value, canBeDecreased));
        }
    }
}
