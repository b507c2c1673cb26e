// Stand-in for the maker's Dld.Util.DldEventLog (not available): an in-memory log of events that
// can be appended to a text file.
using System;
using System.Collections.Generic;
using System.IO;

namespace Dld.Util
{
    public class DldEventLog
    {
        public List<string> Events { get; } = new List<string>();

        public void Add(DldEventType type, string source, string text)
        {
            Events.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + type + "\t" + source + "\t" + text);
        }

        public void WriteToFile(string path)
        {
            File.AppendAllLines(path, Events);
            Events.Clear();
        }
    }
}
