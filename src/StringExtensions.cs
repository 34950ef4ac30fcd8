using System;

public static class StringExtensions
{
    /// <summary>
    /// A multiplier as a percent bonus: 1.2 gives "+20%".
    /// </summary>
    public static string PlusPercent(float v)
    {
        var percent = (int)Math.Round((v - 1f) * 100f);
        return (percent < 0 ? "" : "+") + percent + "%";
    }
}
