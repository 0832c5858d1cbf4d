// Stand-in for OmotePlugin, an ad service: conversions and sessions are sent, the install id exists
// once a conversion was sent, and an ad shows until its promise removes it.
using System;
using UnityEngine;

public static class OmotePlugin
{
    static string installId = "";

    public static void SendConversion(string viewerId)
    {
        if (installId == "") { installId = Guid.NewGuid().ToString("N"); }
        Engine.Print("[ad] conversion sent for viewer " + viewerId);
    }

    public static void SendSession() => Engine.Print("[ad] session sent");

    public static string getInstallIdLocal() => installId;

    public static AdViewPromise ShowAdAutoSize(string type, string position, int a, int b)
    {
        Engine.Print($"[ad] {type} ad shown {position}".TrimEnd());
        return new AdViewPromise(type);
    }
}

public class AdViewPromise
{
    readonly string type;

    public AdViewPromise(string type) { this.type = type; }

    public void remove() => Engine.Print($"[ad] {type} ad removed");
}
