// Stand-ins for the plug-ins that the scripts call: the Cardboard viewer's input, analytics, the
// phone's immersive mode and the in-app billing. Billing answers every purchase unpaid.
using UnityEngine;

/// <summary>The viewer's trigger and tilt, which the host sets for one frame.</summary>
public class Cardboard
{
    public static Cardboard SDK = new Cardboard();
    public bool Triggered;
    public bool Tilted;
}

/// <summary>Writes each screen's name to the log.</summary>
public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;
    public GoogleAnalytics() => instance = this;
    public void LogScreen(string name) => Debug.Log("Screen: " + name);
}

/// <summary>Nothing to do off a phone.</summary>
public static class ImmersiveMode
{
    public static void AddCurrentActivity() { }
}

/// <summary>Billing stand-in: refuses every offer and leaves unlocked false.</summary>
public class OpenIABTest : MonoBehaviour
{
    public bool unlocked;
    public void Initialize() => Debug.Log("Billing: initialised");
    public void Discount() => Debug.Log("Billing: discount offer refused, not paid");
    public void Buy() => Debug.Log("Billing: full-price offer refused, not paid");
}
