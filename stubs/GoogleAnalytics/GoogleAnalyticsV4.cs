// Stand-in for the Google Analytics v4 Unity plugin: one shared tracker that prints each hit it is given as one line and keeps it in Hits.
using System;
using System.Collections.Generic;

public class GoogleAnalyticsV4
{
    private static GoogleAnalyticsV4 instance;

    /// <summary>Every hit logged, e.g. "event Category/Action/Label/1", "screen Name", "item Name/SKU/...".</summary>
    public static readonly List<string> Hits = new List<string>();

    public string bundleVersion = "1.0";

    public static GoogleAnalyticsV4 getInstance()
    {
        if (instance == null)
        {
            instance = new GoogleAnalyticsV4();
        }
        return instance;
    }

    public void StartSession()
    {
        Record("session start");
    }

    public void LogEvent(EventHitBuilder builder)
    {
        Record("event " + builder.Category + "/" + builder.Action + "/" + builder.Label + "/" + builder.Value + builder.DimensionText());
    }

    public void LogScreen(AppViewHitBuilder builder)
    {
        Record("screen " + builder.ScreenName + builder.DimensionText());
    }

    public void LogItem(ItemHitBuilder builder)
    {
        Record("item " + builder.TransactionID + "/" + builder.Name + "/" + builder.SKU + "/" + builder.Category + "/" + builder.Price + "/" + builder.Quantity + "/" + builder.CurrencyCode);
    }

    /// <summary>
    /// Hits are only printed and kept in Hits, never sent over the network, unlike the plugin,
    /// which sends each hit to Google Analytics.
    /// </summary>
    private static void Record(string line)
    {
        Hits.Add(line);
        Console.WriteLine("[GoogleAnalytics] " + line);
    }
}

public class HitBuilder<T> where T : HitBuilder<T>
{
    private readonly Dictionary<int, string> customDimensions = new Dictionary<int, string>();

    public T SetCustomDimension(int index, string value)
    {
        customDimensions[index] = value;
        return (T)this;
    }

    internal string DimensionText()
    {
        string text = string.Empty;
        foreach (KeyValuePair<int, string> pair in customDimensions)
        {
            text += " cd" + pair.Key + "=" + pair.Value;
        }
        return text;
    }
}

public class EventHitBuilder : HitBuilder<EventHitBuilder>
{
    internal string Category, Action, Label;
    internal long Value;

    public EventHitBuilder SetEventCategory(string category) { Category = category; return this; }
    public EventHitBuilder SetEventAction(string action) { Action = action; return this; }
    public EventHitBuilder SetEventLabel(string label) { Label = label; return this; }
    public EventHitBuilder SetEventValue(long value) { Value = value; return this; }
}

public class AppViewHitBuilder : HitBuilder<AppViewHitBuilder>
{
    internal string ScreenName;

    public AppViewHitBuilder SetScreenName(string screenName) { ScreenName = screenName; return this; }
}

public class ItemHitBuilder : HitBuilder<ItemHitBuilder>
{
    internal string TransactionID, Name, SKU, Category, CurrencyCode;
    internal double Price;
    internal long Quantity;

    public ItemHitBuilder SetTransactionID(string transactionID) { TransactionID = transactionID; return this; }
    public ItemHitBuilder SetName(string name) { Name = name; return this; }
    public ItemHitBuilder SetSKU(string sku) { SKU = sku; return this; }
    public ItemHitBuilder SetCategory(string category) { Category = category; return this; }
    public ItemHitBuilder SetPrice(double price) { Price = price; return this; }
    public ItemHitBuilder SetQuantity(long quantity) { Quantity = quantity; return this; }
    public ItemHitBuilder SetCurrencyCode(string currencyCode) { CurrencyCode = currencyCode; return this; }
}
