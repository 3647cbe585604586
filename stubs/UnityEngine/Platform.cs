// A plain stand-in for the Unity engine's platform services: JSON, saved preferences, the application,
// the log, random numbers, sound, vibration and the phone's Java bridge. What the phone would do
// (open a URL, play a sound, vibrate, show the share sheet, quit) is printed as a line "phone: ...".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions(options) { WriteIndented = prettyPrint });
        }
    }

    // Kept in the file that the setting PLAYERPREFS names, so that they last from one start to the next.
    public static class PlayerPrefs
    {
        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "playerprefs.json");

        static Dictionary<string, string> Read()
        {
            return File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
        }

        static void Write(Dictionary<string, string> prefs)
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));
            File.WriteAllText(Path, JsonSerializer.Serialize(prefs));
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            Write(prefs);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Read().TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.TryParse(GetString(key), out int value) ? value : defaultValue;
        }

        public static void DeleteAll() => Write(new Dictionary<string, string>());
    }

    public static class Application
    {
        public static string version { get; set; }
        public static bool isEditor => false;
        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url) => Console.WriteLine("phone: opens " + url);

        public static void Quit()
        {
            Console.WriteLine("phone: the app quits");
            PlayerLoop.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    // A blank placeholder for a sound file: only its name.
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("phone: plays sound " + clip.name);
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("phone: vibrates");
    }

    // A plain stand-in for the phone's Java bridge: it records the calls made on each object, and
    // startActivity shows the share sheet that an ACTION_SEND chooser would, then gives the app its focus back.
    public class AndroidJavaObject
    {
        readonly object[] args;
        readonly List<object[]> calls = new List<object[]>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.args = args;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(new object[] { methodName }.Concat(args).ToArray());
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity")
            {
                AndroidJavaObject chooser = (AndroidJavaObject)args[0];
                AndroidJavaObject intent = (AndroidJavaObject)chooser.args[0];
                Console.WriteLine("phone: share sheet \"" + chooser.args[1] + "\"");
                Console.WriteLine("  subject: " + intent.Extra("EXTRA_SUBJECT"));
                Console.WriteLine("  text: " + intent.Extra("EXTRA_TEXT"));
                PlayerLoop.Focus(true);
            }
        }

        string Extra(string name) => calls.Last(c => (string)c[0] == "putExtra" && (string)c[1] == name)[2].ToString();

        // A static field holds its own name (as a constant of the bridge) or an object of that name.
        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(methodName, args);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
