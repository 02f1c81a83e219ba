// Stand-in for the maker's analytics SDK (MelriLor.Analytics): events are kept in SentEvents instead of being sent.
using System.Collections.Generic;

namespace MelriLor.Analytics
{
    public static class Analytics
    {
        public static readonly List<AnalyticEvent> SentEvents = new List<AnalyticEvent>();

        public static AnalyticEvent Event(string name)
        {
            return new AnalyticEvent(name);
        }
    }
}
