// Stand-in for Facebook's SDK (Facebook.Unity), the game's sign-in and social service: nobody is
// signed in and nothing is sent. Each Graph API call is kept where a test can read it.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public enum HttpMethod
    {
        POST
    }

    public interface IGraphResult
    {
    }

    public delegate void FacebookDelegate<T>(T result);

    public static class FB
    {
        private class GraphResult : IGraphResult
        {
        }

        /// <summary>Stand-in only: the calls made, in order.</summary>
        public static readonly List<(string query, HttpMethod method, IDictionary<string, string> formData)> calls =
            new List<(string, HttpMethod, IDictionary<string, string>)>();

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData)
        {
            calls.Add((query, method, formData));
            callback(new GraphResult());
        }
    }
}
