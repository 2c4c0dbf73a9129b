/*
 * Static helpers for a Unity game, grouped by concern rather than linked by shared flow. The
 * groups are random values, scene and sprite lookup, clipboard access, and reading rows from XML
 * assets shaped as UnitSet/Unit records. Others parse URL queries, reach Android through JNI for
 * paths, OS version and share intents, and schedule local notifications. The only shared state is
 * the cached internal storage path, filled on the first non-persistent Path call. The XML finders
 * expect a list from LoadNodeList and throw if a queried child node is missing or not an integer.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using LitJson;
using UnityEngine.UI;



namespace Util
{
    public static class Other
    {
        /// <summary>
        /// Reads the key and inserts 0 first if it is missing, so a lookup also changes the
        /// dictionary and the key's count grows by one.
        /// </summary>
        public static int DictionaryValue(Dictionary<string, int> dictionary, string key)
        {
            if (dictionary.ContainsKey(key) == false)
            {
                dictionary.Add(key, 0);
            }

            return dictionary[key];
        }

        /// <summary>
        /// Returns a random point in a ring around the origin, with its distance uniformly chosen
        /// between the two radii.
        /// </summary>
        public static Vector2 InsideUnitDonut(float minRadius, float maxRadius)
        {
            float radius = UnityEngine.Random.Range(minRadius, maxRadius);
            float angle = UnityEngine.Random.value * 360;
            Vector2 pos = new Vector2();
            // Sine feeds x and cosine feeds y, so angle 0 points along +y; for example radius 1.5
            // at 90 degrees gives (1.5, 0).
            pos.x = radius * Mathf.Sin(angle * Mathf.Deg2Rad);
            pos.y = radius * Mathf.Cos(angle * Mathf.Deg2Rad);

            return pos;
        }

        /// <summary>
        /// Uses exact, case-sensitive string equality and returns on the first hit; a null array
        /// throws.
        /// </summary>
        public static bool StringArrayContainCheck(string[] stringArray, string target)
        {
            for (int i = 0; i < stringArray.Length; i++)
            {
                if (stringArray[i] == target)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Starts loading the scene by build index but holds activation, so Unity's progress stops
        /// near 0.9 until the caller sets allowSceneActivation to true.
        /// </summary>
        public static AsyncOperation AsyncScene(int sceneNo)
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(sceneNo);
            async.allowSceneActivation = false;

            return async;
        }

        /// <summary>
        /// Linear, case-sensitive search by asset name that returns the first match, or logs and
        /// returns null when nothing matches.
        /// </summary>
        public static Sprite SpritePicker(Sprite[] spriteArray, string name)
        {
            foreach (Sprite n in spriteArray)
            {
                if (n.name == name)
                {
                    return n;
                }
            }

            UnityEngine.Debug.Log("Sprite Not Found: " + name);
            return null;
        }

        /// <summary>
        /// Reads and writes the operating system clipboard through Unity's GUI utility.
        /// </summary>
        public static string ClipboardString
        {
            get
            {
                return GUIUtility.systemCopyBuffer;
            }
            set
            {
                GUIUtility.systemCopyBuffer = value;
            }
        }

        public static bool RandomBool
        {
            get
            {
                // Unity's Random.value includes both 0 and 1, and the upper half including 0.5
                // maps to true.
                if (UnityEngine.Random.value >= 0.5f)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static int RandomSign
        {
            get
            {
                // Values of 0.5 and above map to -1 and the rest to +1.
                if (UnityEngine.Random.value >= 0.5f)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Maps a value to its fraction of the min..max span without clamping, so 15 in 10..20
        /// gives 0.5 and 25 gives 1.5; equal min and max divide by zero.
        /// </summary>
        public static float FindPercentOfValue(float value, float min, float max)
        {
            return (value - min) / (max - min);
        }

        /// <summary>
        /// Inverse of FindPercentOfValue: 0.5 in 10..20 gives 15, also without clamping.
        /// </summary>
        public static float FindValueOfPercent(float percent, float min, float max)
        {
            return (max - min) * percent + min;
        }

        /// <summary>
        /// Builds the string one character at a time from a 36-character pool of digits and
        /// lowercase letters; a length of 0 or less returns an empty string.
        /// </summary>
        public static string RandomString(int stringLength)
        {
            string randomString = string.Empty;
            for (int i = 0; i < stringLength; i++)
            {
                // The integer Random.Range excludes its upper bound, so the index stays within
                // 0..35.
                randomString = randomString + "1234567890qwertyuiopasdfghjklzxcvbnm"[UnityEngine.Random.Range(0, "1234567890qwertyuiopasdfghjklzxcvbnm".Length)];
            }

            return randomString;
        }

        /// <summary>
        /// Maps a reward type number to an icon sprite name; 6 to 8 and any unlisted value fall to
        /// the default, which logs and returns null.
        /// </summary>
        public static string FindSpriteName(int rewardType)
        {
            switch (rewardType)
            {
                case 0:
                    return "common_rewardIcon_coin";
                case 1:
                    return "common_rewardIcon_card01";
                case 2:
                    return "common_rewardIcon_card02";
                case 3:
                    return "common_rewardIcon_card03";
                case 4:
                    return "common_rewardIcon_card04";
                case 5:
                    return "common_rewardIcon_card05";
                case 9:
                    return "common_rewardIcon_superCard";
                case 10:
                    return "common_rewardIcon_heart";
                case 11:
                    return "common_rewardIcon_key";
                case 12:
                    return "common_rewardIcon_brick";
                default:
                    UnityEngine.Debug.Log("Wrong Index: " + rewardType);
                    break;
            }

            return null;
        }

        /// <summary>
        /// Loads a TextAsset from a Resources path, given without extension, and returns every Unit
        /// element under a root UnitSet; a missing asset leaves textAsset null and throws on .text.
        /// </summary>
        public static XmlNodeList LoadNodeList(string filePath)
        {
            TextAsset textAsset = Resources.Load<TextAsset>(filePath);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(textAsset.text);
            return xmlDoc.SelectNodes("UnitSet/Unit");
        }

        /// <summary>
        /// Counts rows whose indexNode equals indexValue and whose KEYNO is below 99; every row
        /// must hold integer text in both nodes, or int.Parse throws.
        /// </summary>
        public static int NodeCnt(XmlNodeList nodeList, string indexNode, int indexValue)
        {
            int result = 0;
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (int.Parse(nodeList[i].SelectSingleNode(indexNode).InnerText) == indexValue && int.Parse(nodeList[i].SelectSingleNode("KEYNO").InnerText) < 99)
                {
                    result++;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first row in document order whose indexNode equals indexValue, or null if
        /// none does.
        /// </summary>
        public static XmlNode FindNode(XmlNodeList nodeList, string indexNode, int indexValue)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (int.Parse(nodeList[i].SelectSingleNode(indexNode).InnerText) == indexValue)
                {
                    return nodeList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Same as the single-key finder, but both keys must match; the &amp;&amp; stops before the
        /// second key is parsed on rows that miss the first.
        /// </summary>
        public static XmlNode FindNode(XmlNodeList nodeList, string firstIndexNode, int firstIndexValue, string secondIndexNode, int secondIndexValue)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (int.Parse(nodeList[i].SelectSingleNode(firstIndexNode).InnerText) == firstIndexValue && int.Parse(nodeList[i].SelectSingleNode(secondIndexNode).InnerText) == secondIndexValue)
                {
                    return nodeList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every row whose NO child equals indexValue; it returns null instead of an empty
        /// list when nothing matches, so callers must check for null.
        /// </summary>
        public static List<XmlNode> FindNodeList(XmlNodeList nodeList, int indexValue)
        {
            List<XmlNode> result = new List<XmlNode>();

            for (int i = 0; i < nodeList.Count; i++)
            {
                if (int.Parse(nodeList[i].SelectSingleNode("NO").InnerText) == indexValue)
                {
                    result.Add(nodeList[i]);
                }
            }

            if (result.Count > 0)
            {
                return result;
            }

            return null;
        }

        public static string FindText(XmlNode node, string wantedNode)
        {
            // Throws NullReferenceException when the node has no child named wantedNode.
            return node.SelectSingleNode(wantedNode).InnerText;
        }

        /// <summary>
        /// Returns the wanted child text of the first matching row, or string.Empty when no row
        /// matches; a match without wantedNode throws.
        /// </summary>
        public static string FindText(XmlNodeList nodeList, string indexNode, int indexValue, string wantedNode)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (int.Parse(nodeList[i].SelectSingleNode(indexNode).InnerText) == indexValue)
                {
                    return nodeList[i].SelectSingleNode(wantedNode).InnerText;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Two-key version of the lookup above, with the same empty-string result when no row
        /// matches.
        /// </summary>
        public static string FindText(XmlNodeList nodeList, string firstIndexNode, int firstIndexValue, string secondIndexNode, int secondIndexValue, string wantedNode)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (int.Parse(nodeList[i].SelectSingleNode(firstIndexNode).InnerText) == firstIndexValue && int.Parse(nodeList[i].SelectSingleNode(secondIndexNode).InnerText) == secondIndexValue)
                {
                    return nodeList[i].SelectSingleNode(wantedNode).InnerText;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Splits a URL's query into key/value pairs and returns null when there is no question
        /// mark.
        /// </summary>
        public static Dictionary<string, string> QuerySplitter(string url)
        {
            if (url.Contains("?") == false)
            {
                return null;
            }

            // Only the part between the first and second question mark is kept; for example
            // "a?x=1&y=2" yields {x:1, y:2}.
            string queryReceived = url.Split('?')[1];

            Dictionary<string, string> result = new Dictionary<string, string>();
            string[] keyValues = queryReceived.Split('&');
            for (int i = 0; i < keyValues.Length; i++)
            {
                string[] splitter = keyValues[i].Split('=');
                // A pair with no '=' throws IndexOutOfRangeException, a repeated key throws from
                // Add, and text after a second '=' in one pair is dropped.
                result.Add(splitter[0], splitter[1]);
            }

            return result;
        }

        /// <summary>
        /// Cache for the internal files directory; an empty string means the path has not been
        /// looked up yet.
        /// </summary>
        private static string _internalDataPath = string.Empty;

        /// <summary>
        /// With isPersistent true it returns Unity's persistent data path; otherwise it returns the
        /// app's internal files directory, resolved once and cached.
        /// </summary>
        public static string Path(bool isPersistent)
        {
            if (isPersistent == true)
            {
                return Application.persistentDataPath;
            }
            else
            {
                if (_internalDataPath != string.Empty)
                {
                    return _internalDataPath;
                }

                // Setup AndroidJavaObject
                try
                {
                    // Looks up ContextWrapper.getFilesDir by raw JNI so it can be called on the
                    // current activity object.
                    IntPtr contextCls = AndroidJNI.FindClass("android/content/ContextWrapper");
                    IntPtr getFilesDir = AndroidJNIHelper.GetMethodID(contextCls, "getFilesDir", "()Ljava/io/File;");

                    using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            IntPtr filesDir = AndroidJNI.CallObjectMethod(activity.GetRawObject(), getFilesDir, new jvalue[0]);
                            IntPtr fileClass = AndroidJNI.FindClass("java/io/File");
                            IntPtr getPath = AndroidJNIHelper.GetMethodID(fileClass, "getAbsolutePath", "()Ljava/lang/String;");
                            // Calls getAbsolutePath on the returned File to get the directory as a
                            // string.
                            _internalDataPath = AndroidJNI.CallStringMethod(filesDir, getPath, new jvalue[0]);

                            if (!string.IsNullOrEmpty(_internalDataPath))
                            {
                                Debug.Log("Got internal path: " + _internalDataPath);
                            }
                            else
                            {
                                Debug.Log("Using fallback path");
                                // A null or empty result is replaced by a fixed path under
                                // /data/data so the cache is never left empty.
                                _internalDataPath = "/data/data/com.prilalix.jamesbomb/files";
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                    // Any failure caches the persistent data path, so later calls return it
                    // without trying JNI again.
                    _internalDataPath = Application.persistentDataPath;
                }

                return _internalDataPath;
            }
        }

        public static string OSPlatform
        {
            get
            {
                // Name of Unity's RuntimePlatform value, for example "Android".
                return Application.platform.ToString();
            }
        }

        public static string OSVersion
        {
            get
            {
                // Reads Build.VERSION.SDK_INT through JNI on every access and returns the API
                // level as text; nothing is cached.
                IntPtr versionClass = AndroidJNI.FindClass("android.os.Build$VERSION");
                IntPtr SDK_INT = AndroidJNI.GetStaticFieldID(versionClass, "SDK_INT", "I");

                return AndroidJNI.GetStaticIntField(versionClass, SDK_INT).ToString();
            }
        }

        /// <summary>
        /// Encodes the texture as PNG and writes it under the persistent data path, replacing any
        /// file with the same name.
        /// </summary>
        public static void SaveTexture(Texture2D texture, string fileName)
        {
            byte[] PNG = texture.EncodeToPNG();
            string savePath = Application.persistentDataPath + "/" + fileName;
            File.WriteAllBytes(savePath, PNG);
        }

        /// <summary>
        /// Builds an ACTION_SEND intent with plain-text subject and body extras and starts it
        /// directly from Unity's current activity.
        /// </summary>
        public static void ShareText(string subject, string text)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            currentActivity.Call("startActivity", intentObject);
        }

        /// <summary>
        /// Overwrites one fixed PNG file in persistent storage on each call, then shares it as a
        /// stream extra through an ACTION_SEND intent.
        /// </summary>
        public static void ShareTexture(Texture2D texture, string text)
        {
            byte[] PNG = texture.EncodeToPNG();
            string savePath = Application.persistentDataPath + "/jamesBomb.png";
            File.WriteAllBytes(savePath, PNG);

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + savePath);
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            currentActivity.Call("startActivity", intentObject);
        }

        /// <summary>
        /// Does nothing unless OptionManager.Push is true; otherwise it replaces any pending
        /// notification with the same ID.
        /// </summary>
        public static void Notification(int notifID, string contentTitle, string contentText, TimeSpan delay)
        {
            if (OptionManager.Push == true)
            {
                // Cancelling first means scheduling an ID again replaces the earlier notification
                // instead of adding a second one.
                NotificationManager.Cancel(notifID);

                Notification notification = new Notification(contentTitle, contentText);
                notification.EnableSound(true);
                notification.SetSticky(false);

                // The delay is passed in milliseconds, and -1 asks for the app's default icon.
                long whenFireMs = (long)delay.TotalMilliseconds;
                long default_app_icon = -1;

                NotificationManager.ShowNotification(notifID, notification, whenFireMs, default_app_icon);

                // Folds days into hours for the log, so a delay of 1 day, 2 hours, 3 minutes and 4
                // seconds prints 26:03:04.
                var delayText = string.Format("{0:D2}:{1:D2}:{2:D2}", (delay.Days * 24) + delay.Hours, delay.Minutes, delay.Seconds);
                Debug.Log("Notification Updated: " + notifID + " (" + delayText + ")");
            }
        }

        /// <summary>
        /// Cancels the ID whatever the push setting is, so notifications can be cleared even after
        /// push is turned off.
        /// </summary>
        public static void CancelNotification(int notifID)
        {
            NotificationManager.Cancel(notifID);
            Debug.Log("Notification Cancel: " + notifID);
        }
    }
}
