/*
 * Options object for a debug panel. A single static instance exposes the coin balance with a step
 * of 100 and advertising actions, grouped by Category attributes. The nested attribute classes
 * hold range, step, sort-order and display-name metadata, and of these only Increment is applied
 * in this class. PropertyChanged is raised only when OnPropertyChanged is called.
 */
using System;
using System.ComponentModel;
using AppodealAds.Unity.Api;

public class SROptions
{
    private static readonly SROptions _current = new SROptions();
    public static SROptions Current { get { return _current; } }
    public event SROptionsPropertyChanged PropertyChanged;

    /// <summary>
    /// Reads and writes the live CoinsManager balance directly, without raising PropertyChanged.
    /// </summary>
    [Increment(100)]
    public int Coins
    {
        get { return CoinsManager.Instance.Coins; }
        set { CoinsManager.Instance.Coins = value; }
    }

    [Category("Advertising")]
    public void ShowAd()
    {
        // Goes through AdvertisingManager, while ForceShowAd calls the ad SDK directly for a
        // rewarded video and skips the manager.
        AdvertisingManager.Instance.ShowVideo();
    }

    [Category("Advertising")]
    public void ForceShowAd()
    {
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    [Category("Advertising")]
    public void ShowInterstitial()
    {
        AdvertisingManager.Instance.ShowInterstitial();
    }

    [Category("Advertising")]
    public bool ShowLogs
    {
        // Forwards to a static flag on AdvertisingManager, so the setting is shared by every user
        // of that class.
        get { return AdvertisingManager.ShowLogs; }
        set { AdvertisingManager.ShowLogs = value; }
    }

    public void OnPropertyChanged(string propertyName)
    {
        if(PropertyChanged != null)
            PropertyChanged(this, propertyName);
    }

    /// <summary>
    /// Holds a numeric property's minimum and maximum; nothing in this class enforces them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : Attribute
    {
        public readonly double Max;
        public readonly double Min;

        public NumberRangeAttribute(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : Attribute
    {
        public readonly double Increment;

        public IncrementAttribute(double increment)
        {
            Increment = increment;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class SortAttribute : Attribute
    {
        public readonly int SortPriority;

        public SortAttribute(int priority)
        {
            SortPriority = priority;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class DisplayNameAttribute : Attribute
    {
        public readonly string Name;

        public DisplayNameAttribute(string name)
        {
            Name = name;
        }
    }
}
