// Stand-in for the game's server and its client in the Garvevik library: it answers at once, in
// this process. Sign-up issues a user id of 9 digits, the status check accepts a saved one, and the
// pages lie under the server's address: the setting DOMINO_SERVER, this machine by default.
// DOMINO_SERVER=offline makes every call fail as an unreachable server does.
using System;
using System.Collections;
using UnityEngine;

namespace Garvevik
{
    public class GarvevikWWWERROR
    {
        public string message;
        public bool show_alert;
        public string result_code;
        public string url;
    }

    public static class ServerManager
    {
        internal static string Address => Environment.GetEnvironmentVariable("DOMINO_SERVER") ?? "http://127.0.0.1:8080/domino";

        public static string GetCopyRightURL() => Address + "/copyright";
        public static string GetKiyakuURL() => Address + "/kiyaku";
    }

    public static class ServerAPI
    {
        static readonly Random random = new Random();

        public static void SignUp(Action<IDictionary> onResult, Action<GarvevikWWWERROR> onError)
        {
            Answer(onResult, onError, new Hashtable { ["result_code"] = "0", ["user_id"] = random.Next(100000000, 1000000000).ToString() });
        }

        public static void StatusCheck(Action<IDictionary> onResult, Action<GarvevikWWWERROR> onError)
        {
            string id = PlayerPrefs.GetString("user_id", "");
            Answer(onResult, onError, new Hashtable { ["result_code"] = id.Length == 9 && ulong.TryParse(id, out _) ? "0" : "1" });
        }

        public static void GetReviewURL(Action<IDictionary> onResult, Action<GarvevikWWWERROR> onError)
        {
            Answer(onResult, onError, new Hashtable { ["result_code"] = "0", ["url"] = ServerManager.Address + "/review" });
        }

        static void Answer(Action<IDictionary> onResult, Action<GarvevikWWWERROR> onError, Hashtable answer)
        {
            if (ServerManager.Address == "offline")
            {
                onError(new GarvevikWWWERROR { message = "java.net.UnknownHostException: Unable to resolve host", show_alert = false, result_code = "" });
                return;
            }
            Engine.Print("[server] " + MiniJSON.Json.Serialize(answer));
            onResult(answer);
        }
    }
}
