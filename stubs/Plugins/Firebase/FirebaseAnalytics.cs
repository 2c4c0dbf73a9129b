// Stand-in for Google Analytics for Firebase for Unity (Firebase.Analytics): keeps every event logged in a list.
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string parameterName, long parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public string Name { get; private set; }
        public long Value { get; private set; }
    }

    public static class FirebaseAnalytics
    {
        /// <summary>
        /// Every event logged, in order, with its parameters.
        /// </summary>
        public static readonly List<KeyValuePair<string, Parameter[]>> LoggedEvents = new List<KeyValuePair<string, Parameter[]>>();

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            LoggedEvents.Add(new KeyValuePair<string, Parameter[]>(name, parameters));
        }
    }
}
