// Stand-in for the Windows Event Log reader (System.Diagnostics.Eventing.Reader), which Mono lacks.
// It reads events in Windows' Event XML, as `wevtutil qe Security /f:xml` prints them: a log name
// is the file <name>.evtx in the Windows log folder, a file path is that file. The query is the
// one LogSeeker builds: an EventID and a SystemTime range.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace System.Diagnostics.Eventing.Reader
{
    public enum PathType { LogName = 1, FilePath = 2 }

    public class EventLogQuery
    {
        public EventLogQuery(string path, PathType pathType, string query)
        {
            Path = path;
            PathType = pathType;
            Query = query;
        }

        internal string Path { get; }
        internal PathType PathType { get; }
        internal string Query { get; }
    }

    public class EventProperty
    {
        internal EventProperty(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class EventRecord : IDisposable
    {
        public DateTime? TimeCreated { get; internal set; }
        public IList<EventProperty> Properties { get; internal set; }

        // A record read from Event XML holds no handle to release.
        public void Dispose()
        {
        }
    }

    public class EventLogReader : IDisposable
    {
        private readonly Queue<EventRecord> events = new Queue<EventRecord>();

        public EventLogReader(EventLogQuery eventQuery)
        {
            string file = eventQuery.PathType == PathType.LogName
                ? System.IO.Path.Combine(@"C:\Windows\System32\winevt\Logs", eventQuery.Path + ".evtx")
                : eventQuery.Path;
            // Only the EventID and the two SystemTime bounds are read from the query; the Windows
            // reader evaluates the whole XPath query, so any other condition in it is ignored
            // here.
            string eventId = Regex.Match(eventQuery.Query, @"EventID=(\d+)").Groups[1].Value;
            DateTime from = ParseTime(Regex.Match(eventQuery.Query, @"@SystemTime >= '([^']+)'").Groups[1].Value);
            DateTime to = ParseTime(Regex.Match(eventQuery.Query, @"@SystemTime <= '([^']+)'").Groups[1].Value);

            var settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment };
            using (var stream = System.IO.File.OpenRead(file))
            using (var reader = XmlReader.Create(stream, settings))
            {
                reader.MoveToContent();
                while (!reader.EOF)
                {
                    if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "Event")
                    {
                        reader.Read();
                        continue;
                    }
                    var element = (XElement)XNode.ReadFrom(reader);
                    var system = Child(element, "System");
                    DateTime time = ParseTime((string)Child(system, "TimeCreated")?.Attribute("SystemTime"));
                    if ((string)Child(system, "EventID") != eventId || time < from || time > to)
                        continue;
                    // Each Data value is kept as a string, where the Windows reader gives typed
                    // values such as numbers and security identifiers.
                    events.Enqueue(new EventRecord
                    {
                        TimeCreated = time.ToLocalTime(),
                        Properties = (Child(element, "EventData")?.Elements() ?? Enumerable.Empty<XElement>())
                            .Where(data => data.Name.LocalName == "Data")
                            .Select(data => new EventProperty(data.Value))
                            .ToList()
                    });
                }
            }
        }

        public EventRecord ReadEvent()
        {
            return events.Count > 0 ? events.Dequeue() : null;
        }

        public void Dispose()
        {
            events.Clear();
        }

        private static XElement Child(XElement parent, string name)
        {
            return parent?.Elements().FirstOrDefault(e => e.Name.LocalName == name);
        }

        private static DateTime ParseTime(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }
}
