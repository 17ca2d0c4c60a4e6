// Stand-in for the Facebook SDK (Facebook.Unity): init succeeds, nobody is logged in, a login answers
// cancelled, API answers an error while logged out, sharing and requests answer cancelled.
// Only a test's own call (TestLogIn, TestGraph) may log a user in or answer the Graph API (a picture
// request with a blank texture).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public delegate void InitDelegate();
    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
    public interface IGraphResult : IResult { UnityEngine.Texture2D Texture { get; } }
    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IAppRequestResult : IResult { }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    internal class Result : IGraphResult, ILoginResult, IShareResult, IAppRequestResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public UnityEngine.Texture2D Texture { get; set; }

        internal static Result Cancel() { return new Result { Cancelled = true, RawResult = "{\"cancelled\":true}", ResultDictionary = new Dictionary<string, object> { { "cancelled", true } } }; }

        internal static Result FromJson(string raw)
        {
            Result r = new Result { RawResult = raw };
            using (JsonDocument doc = JsonDocument.Parse(raw))
                if (doc.RootElement.ValueKind == JsonValueKind.Object) r.ResultDictionary = (Dictionary<string, object>)Convert(doc.RootElement);
            return r;
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }

    public static class FB
    {
        /// <summary>Test hook: answers Graph API calls (path, method) with raw JSON while a user is logged in.</summary>
        public static Func<string, HttpMethod, string> TestGraph;

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>Test hook: logs a user in with the given permissions.</summary>
        public static void TestLogIn(params string[] permissions)
        {
            AccessToken.CurrentAccessToken = new AccessToken { Permissions = permissions };
        }

        public static void Init(InitDelegate onInitComplete = null)
        {
            // Calls the callback at once, before Init returns; the real SDK finishes initialising
            // asynchronously and may call it only after Init has returned.
            if (onInitComplete != null) onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { callback(Result.Cancel()); }
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { callback(Result.Cancel()); }
        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        /// <summary>
        /// formData is ignored and method only reaches TestGraph; the real call sends the form data
        /// with the request.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            Result r = !IsLoggedIn || TestGraph == null
                ? new Result { Error = "An active access token must be used to query information about the current user.", RawResult = "" }
                : Result.FromJson(TestGraph(query, method));
            // Every successful query whose path contains "/picture" gets a blank 1×1 texture
            // whatever the JSON says, while the SDK fills Texture from the image it downloads.
            if (r.Error == null && query.Contains("/picture")) r.Texture = new UnityEngine.Texture2D(1, 1) { name = "picture" };
            if (callback != null) callback(r);
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            if (callback != null) callback(Result.Cancel());
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            if (callback != null) callback(Result.Cancel());
        }
    }
}
