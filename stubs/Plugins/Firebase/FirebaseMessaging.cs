// Stand-in for Firebase Cloud Messaging for Unity (Firebase.Messaging): keeps the topics subscribed; no message ever arrives.
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        /// <summary>
        /// The topics currently subscribed.
        /// </summary>
        public static readonly List<string> Topics = new List<string>();

        public static void Subscribe(string topic)
        {
            if (!Topics.Contains(topic)) Topics.Add(topic);
        }

        public static void Unsubscribe(string topic)
        {
            Topics.Remove(topic);
        }
    }
}
