// Stand-in for the maker's analytics SDK (MelriLor.Analytics): an event with its values, kept when sent.
using System.Collections.Generic;

namespace MelriLor.Analytics
{
    public class AnalyticEvent
    {
        public AnalyticEvent(string name)
        {
            Name = name;
            Values = new Dictionary<string, object>();
        }

        public string Name { get; private set; }
        public Dictionary<string, object> Values { get; private set; }

        public void AddInt(string key, int value)
        {
            Values[key] = value;
        }

        public void AddString(string key, string value)
        {
            Values[key] = value;
        }

        public void Send()
        {
            Analytics.SentEvents.Add(this);
        }
    }
}
