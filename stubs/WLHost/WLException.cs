// Stand-in for the host's WLException library. Own code, written from what the module calls.
using System;
using WLEnumerators;

namespace WLException
{
    /// <summary>An error the host shows to the user; it carries the message it is given.</summary>
    public class WLErrorException : Exception
    {
        public WLErrorException(string message, bool showToUser = false, WLLogSource source = WLLogSource.None)
            : base(message)
        {
        }
    }
}
