// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics): initialising succeeds, events are printed.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public class FirebaseApp
    {
        /// <summary>
        /// Answers Available at once every time; the SDK runs a real check that can report missing
        /// or outdated dependencies on Android.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() { return Task.FromResult(DependencyStatus.Available); }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string text;
        public Parameter(string name, long value) { text = name + "=" + value; }
        public Parameter(string name, double value) { text = name + "=" + value; }
        public Parameter(string name, string value) { text = name + "=" + value; }
    }

    public static class FirebaseAnalytics
    {
        public static void SetAnalyticsCollectionEnabled(bool enabled) { Console.WriteLine("[analytics] collection " + (enabled ? "on" : "off")); }
        public static void LogEvent(string name) { LogEvent(name, new Parameter[0]); }
        public static void LogEvent(string name, string parameterName, string parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, int parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Console.WriteLine(("[analytics] " + name + " " + string.Join(" ", parameters.Select(p => p.text))).TrimEnd());
        }
    }
}
