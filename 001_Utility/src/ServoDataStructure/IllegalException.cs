/*
 * An exception that keeps its message in ErrMsg. The base Exception message is not passed the
 * text.
 */
using System;

namespace Utility.ServoDataStructure
{
    public class IllegalException : Exception
    {
        public string ErrMsg { get; private set; }

        public IllegalException(string msg)
        {
            ErrMsg = msg;
        }
    }
}
