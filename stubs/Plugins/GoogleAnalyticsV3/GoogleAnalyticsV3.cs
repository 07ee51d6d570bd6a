// Stand-in for the Google Analytics v3 plug-in: no analytics service is called; each hit is
// printed as one line.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogEvent(EventHitBuilder builder)
    {
        Console.WriteLine("Analytics event: " + builder.category + " / " + builder.action + " / " + builder.label);
    }

    public void LogScreen(string title)
    {
        Console.WriteLine("Analytics screen: " + title);
    }
}

public class EventHitBuilder
{
    internal string category = string.Empty;
    internal string action = string.Empty;
    internal string label = string.Empty;

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        category = eventCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        action = eventAction;
        return this;
    }

    public EventHitBuilder SetEventLabel(string eventLabel)
    {
        label = eventLabel;
        return this;
    }
}
