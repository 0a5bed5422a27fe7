// The start: plays Unity's part for the first scene (the splash) and no more. It makes the
// splash scene's roots as blank placeholders, puts ApplicationScene on the app object, runs the
// stand-in clock and sends the app to the background and back, printing what happens.
using System;
using UnityEngine;

static class Program
{
    static int Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Console.WriteLine("== splash scene: placeholder roots Splash (with its camera), Libiigame, Libiigame_1 ==");
        GameObject splash = new GameObject("Splash");
        GameObject camera = new GameObject("Camera", typeof(Camera));
        camera.transform.SetParent(splash.transform, false);
        // The logos wait out of view until the splash tweens them in.
        new GameObject("Libiigame").transform.localScale = Vector3.zero;
        new GameObject("Libiigame_1").transform.localScale = Vector3.zero;

        Console.WriteLine("== ApplicationScene wakes on the app object ==");
        new GameObject("Application").AddComponent<ApplicationScene>();

        UnityStandIn.Advance(1f);
        Console.WriteLine("after 1 s: Libiigame scale " + GameObject.Find("Libiigame").transform.localScale
                          + ", Libiigame_1 scale " + GameObject.Find("Libiigame_1").transform.localScale);
        UnityStandIn.Advance(3f);
        Console.WriteLine("after 4 s: scenes asked for: " + string.Join(", ", UnityStandIn.LoadedScenes));

        Console.WriteLine("== the app goes to the background ==");
        UnityStandIn.SendToBackground();
        Console.WriteLine("notifications scheduled: " + string.Join(" | ", WJPlugin.Notifications));
        Console.WriteLine("== the app comes back ==");
        UnityStandIn.ReturnToForeground();
        UnityStandIn.Advance(0.5f);

        Console.WriteLine("exceptions in the game's messages: " + UnityStandIn.Exceptions.Count);
        return UnityStandIn.Exceptions.Count == 0 && UnityStandIn.LoadedScenes.Contains("P050") ? 0 : 1;
    }
}
