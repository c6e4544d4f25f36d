// Stand-in for the analytics plug-in (GoogleAnalyticsV3): it prints what it would report; nothing
// leaves the machine.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogScreen(string title) { print("Analytics screen: " + title); }
    public void LogEvent(EventHitBuilder builder) { print("Analytics event: " + builder); }
}

public class EventHitBuilder
{
    string category, action, label;
    long value;

    public EventHitBuilder SetEventCategory(string category) { this.category = category; return this; }
    public EventHitBuilder SetEventAction(string action) { this.action = action; return this; }
    public EventHitBuilder SetEventLabel(string label) { this.label = label; return this; }
    public EventHitBuilder SetEventValue(long value) { this.value = value; return this; }
    public override string ToString() { return category + "/" + action + "/" + label + "/" + value; }
}
