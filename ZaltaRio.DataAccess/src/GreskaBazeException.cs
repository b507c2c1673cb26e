/*
 * Exception type adding no state; its three constructors hand message and inner exception straight
 * to Exception.
 */
using System;

namespace ZaltaRio.DataAccess
{
    public class GreskaBazeException : Exception
    {
        public GreskaBazeException() : base() { }
        public GreskaBazeException(string message) : base(message) { }
        public GreskaBazeException(string message, Exception innerException) : base(message, innerException) { }
    }
}
