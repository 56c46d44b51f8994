// Plain stand-in for the phone: it answers the Android calls that the game makes for its string resources
// (current activity, resources, package name, identifier, string) from the strings file that ships with it.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Dispose() { }

        /// <summary>The strings file that the build copies beside the program.</summary>
        public static string StringsFile = Path.Combine(AppContext.BaseDirectory, "Plugins", "Android", "res", "values", "strings.xml");

        /// <summary>An identifier is the string's place in the file, from 1; an unknown name gets 0, which getString refuses.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            XElement[] strings = XDocument.Load(StringsFile).Root.Elements("string").ToArray();
            switch (methodName)
            {
                case "getResources": return (T)(object)new AndroidJavaObject();
                case "getPackageName": return (T)(object)"app";
                case "getIdentifier": return (T)(object)(Array.FindIndex(strings, s => (string)s.Attribute("name") == (string)args[0]) + 1);
                case "getString":
                    int id = (int)args[0];
                    if (id == 0) throw new Exception("Resources$NotFoundException: String resource ID #0x0");
                    return (T)(object)strings[id - 1].Value;
            }
            throw new Exception("NoSuchMethodError: " + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }
    }
}
