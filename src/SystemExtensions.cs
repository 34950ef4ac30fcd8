/*
 * Static helpers for null-tolerant callback invocation, random picks, dictionary upserts, number
 * and time formatting, deep cloning, regex replacement and linear range mapping. The methods do
 * not share state. The integer and float formatters clamp negative input to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Timers;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public static class SystemExtensions
{
	public static void CallCallback<T>(this Action<T> callback, T result)
    {
		if (callback != null)
		{
			callback.Invoke(result);
		}
    }

	public static void CallCallback<T1,T2>(this Action<T1,T2> callback, T1 result1, T2 result2)
	{
		if (callback != null)
		{
			callback.Invoke(result1, result2);
		}
	}
	
	public static void CallCallback(this Action callback)
	{
		if (callback != null)
		{
			callback.Invoke();
		}
	}
	
	public static Type GetEnumeratedType<T>(this IEnumerable<T> a)
 	{
	    return typeof(T);
	}
	
	public static T GetRandomValue<T>(this T[] array)
	{
		// The int overload of Random.Range excludes max, so every index from 0 to Length-1 can be
		// chosen. An empty array throws IndexOutOfRangeException.
		return array[UnityEngine.Random.Range(0, array.Length)];
	}

    /// <summary>
    /// Returns true only when the key was newly added. For an existing key, the value is
    /// overwritten and false is returned.
    /// </summary>
    public static bool CheckAndAdd<T, V>(this Dictionary<T, V> dictionary, T key, V value)
    {
        if (dictionary.ContainsKey(key))
        {
            dictionary[key] = value;
            return false;
        }
        dictionary.Add(key, value);
        return true;
    }
	
	/// <summary>
	/// Picks an index with likelihood proportional to its weight. For [1,3], rand lies in 0..3: 0
	/// maps to index 0, and 1 to 3 map to index 1. If all weights are zero, the last index is
	/// returned, and for an empty array that is -1.
	/// </summary>
	public static int GetRandom(int[] probabilities)
	{
		int totalProbability = 0;
		foreach(int value in probabilities)
		{
			totalProbability+=value;
		}
		
		int rand = UnityEngine.Random.Range(0, totalProbability);
		totalProbability = 0;
		for(int i=0; i<probabilities.Length; i++)
		{
			totalProbability+=probabilities[i];
			if(rand < totalProbability)
			{
				return i;
			}
		}
		
		return probabilities.Length-1;
	}
    
     /// <returns>number rounded to presicion decimal places</returns>
     public static float Truncate(this float number, int presicion)
     {
         // Despite the name, this rounds: 3.14159 with precision 2 gives tens = 100,
         // Round(314.159) = 314, and the result is 3.14.
         int tens = (int)Mathf.Pow(10, presicion);
         return Mathf.Round(number * tens) / tens;
     }
	
	public static DateTime ChangeTime(this DateTime dateTime, int hours, int minutes, int seconds, int milliseconds) 
	{
		// Keeps the date and Kind and replaces the time of day. Out-of-range parts, such as hours
		// = 24, make the constructor throw ArgumentOutOfRangeException.
		return new DateTime(
			dateTime.Year,
            dateTime.Month,
            dateTime.Day,
            hours,
            minutes,
            seconds,
            milliseconds,
            dateTime.Kind);
	}
	
	public static T DeepClone<T>(this T obj)
	{
		using (var ms = new MemoryStream())
		{
			// BinaryFormatter needs obj and everything it references to be [Serializable], or it
			// throws SerializationException.
			var formatter = new BinaryFormatter();
			formatter.Serialize(ms, obj);
			ms.Position = 0;

			return (T) formatter.Deserialize(ms);
		}
	}

    public static string RegExpReplace(this string text, string pattern, string replace)
    {
        return new Regex(pattern).Replace(text, replace);
    }
	
	public static string FormatInteger(this int value)
	{
		int val = Mathf.Clamp(value, 0, int.MaxValue);
		// Zero is handled separately because the custom # pattern prints no digit for 0. For other
		// values, 1234567 gives "1 234 567", and Trim removes spaces left by unused placeholders.
		if (val == 0)
			return val+"";
		else
			return val.ToString("### ### ###").Trim();
	}
	
	public static string FormatFloat(this float value)
	{
		// The "n1" format uses the current culture's group and decimal separators, with one
		// decimal place.
		return (Mathf.Clamp(value, 0, float.MaxValue)).ToString("n1").Trim();
	}
	
	public static string FormatFloat(this ObscuredFloat value)
	{
		return FormatFloat((float)value);
	}
	
	public static string FormatInteger(this ObscuredInt val)
	{
		int v = Mathf.Clamp((int)val, 0, int.MaxValue);
		if (v == 0)
			return v+"";
		else
			return v.ToString("### ### ###").Trim();
	}

    public static ObscuredInt Clamp(this ObscuredInt val, ObscuredInt start, ObscuredInt end)
    {
        if (val < start)
            return start;
        if (val > end)
            return end;
        return val;
    }

    /// <summary>
    /// Uses the Hours component, which runs 0 to 23, so whole days are dropped: 25 hours formats as
    /// "01:00:00".
    /// </summary>
    public static string FormatHourTime(this TimeSpan timeSpan)
    {
        return string.Format
        (
           "{0}:{1}:{2}",
           timeSpan.Hours.ToString("D2"),
           timeSpan.Minutes.ToString("D2"),
           timeSpan.Seconds.ToString("D2")
        );
    }

    /// <summary>
    /// Hours are dropped here, so 1 h 5 min formats as "05:00".
    /// </summary>
    public static string FormatMinuteTime(this TimeSpan timeSpan)
    {
        return string.Format
        (
           "{0}:{1}",
           timeSpan.Minutes.ToString("D2"),
           timeSpan.Seconds.ToString("D2")
        );
    }

	public static string FormatHourTime(this float value)
	{
		// Despite the name, this gives minutes:seconds:hundredths, so 125.5 gives "02:05:50". More
		// than 99 minutes prints extra digits.
		int minutes = (int)(value / 60);
        int seconds = (int)value % 60;
        int hundredths = (int)((value - (int)value) * 100);

        return minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + hundredths.ToString("00");
	}

	public static string FormatMinuteTime(this float value)
	{
		int minutes = (int) (value / 60);
		int seconds = (int) value % 60;

		return minutes.ToString("00") + ":" + seconds.ToString("00");
	}
	
	public static float mapRange(float fromA1, float fromA2, float toB1, float toB2, float value) {
      // Maps linearly, so (0,10) to (0,100) takes 5 to 50. When fromA1 equals fromA2, the float
      // division yields infinity or NaN.
      return toB1 + (value - fromA1) * (toB2 - toB1) / (fromA2 - fromA1);
    }
}
