// Stand-ins for two plug-ins, not the real ones: the Google Analytics plug-in (GoogleAnalyticsV3,
// TimingHitBuilder) prints each hit and sends nothing; the native-popup plug-in (MobileNativeMessage)
// prints the popup's title and message.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogTiming (TimingHitBuilder builder)
	{
		Console.WriteLine("Analytics: timing hit (category '" + builder._category + "', interval " + builder._interval
			+ ", name '" + builder._name + "', label '" + builder._label + "')");
	}
}

public class TimingHitBuilder
{
	internal string _category, _name, _label;
	internal long _interval;

	public TimingHitBuilder SetTimingCategory (string category)
	{
		_category = category;
		return this;
	}

	public TimingHitBuilder SetTimingInterval (long interval)
	{
		_interval = interval;
		return this;
	}

	public TimingHitBuilder SetTimingName (string name)
	{
		_name = name;
		return this;
	}

	public TimingHitBuilder SetTimingLabel (string label)
	{
		_label = label;
		return this;
	}
}

public class MobileNativeMessage
{
	public MobileNativeMessage (string title, string message)
	{
		Console.WriteLine("Popup: " + title + " | " + message);
	}
}
