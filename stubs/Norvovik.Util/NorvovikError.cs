// Stand-in for the maker's Norvovik.Util.NorvovikError (not available): an error with a description,
// the exception behind it and the command it came from.
using System;

namespace Norvovik.Util
{
    public class NorvovikError
    {
        public NorvovikError(Exception ex) : this(ex, ex?.Message) { }

        public NorvovikError(Exception ex, string description)
        {
            Exception = ex;
            Description = description;
        }

        public NorvovikError(string description) : this(null, description) { }

        public Exception Exception { get; }

        public string Description { get; }

        public string CommandText { get; set; }

        public override string ToString()
        {
            return Exception == null ? Description : Description + ": " + Exception.Message;
        }
    }
}
