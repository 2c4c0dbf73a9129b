using UnityEngine;
using Firebase.Messaging;

/// <summary>
/// Push topics are per language: the topic is a language name from OptionManager.
/// </summary>
public static class GoogleFirebaseMessaging
{
    public static void Subscribe(string topic)
    {
        FirebaseMessaging.Subscribe(topic);
        Debug.Log("Push Subscribed: " + topic);
    }

    public static void Unsubscribe(string topic)
    {
        FirebaseMessaging.Unsubscribe(topic);
        Debug.Log("Push Unsubscribed: " + topic);
    }
}
