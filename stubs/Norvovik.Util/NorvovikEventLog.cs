// Stand-in for the maker's Norvovik.Util.NorvovikEventLog (not available): an in-memory log of events
// that can be appended to a text file.
using System;
using System.Collections.Generic;
using System.IO;

namespace Norvovik.Util
{
    public class NorvovikEventLog
    {
        public List<string> Events { get; } = new List<string>();

        public void Add(NorvovikEventType type, string text)
        {
            Events.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + type + "\t" + text);
        }

        public void WriteToFile(string path)
        {
            File.AppendAllLines(path, Events);
            Events.Clear();
        }
    }
}
