// Stand-in for the ad and analytics service, one API under two names (DMAD and RALNELOR). It shows
// no ad, since no ad network is here; it records each event logged so that it can be read back.
using System.Collections.Generic;

public class DMAD
{
    public static DMAD Instance { get; } = new DMAD();

    /// <summary>Settings: the addresses that the rate-us and more-games buttons open, and how many
    /// scene starts come between two rate-us dialogs.</summary>
    public string RateUsUrl = "https://example.com/rate-us";
    public string MoreFunUrl = "https://example.com/more-games";
    public int RateUsFrequency = 3;

    public List<string> LoggedEvents { get; } = new List<string>();

    public void LogEvent(string name) => LoggedEvents.Add(name);
    public bool ShowInterstitial(string placement) => false;
    public string ShowRateUs() => RateUsUrl;
    public string ShowMoreFun() => MoreFunUrl;
    public int getRateUsFrequency() => RateUsFrequency;
}

/// <summary>The same service under its other name.</summary>
public static class RALNELOR
{
    public static DMAD Instance => DMAD.Instance;
}
