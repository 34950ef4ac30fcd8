/*
 * Seeds Unity's global Random in Awake and wraps Random.Range. The keyed integer overload keeps a
 * per-key history of returned values in a static Hashtable, shared by all callers and scenes. It
 * shifts a value that has come up too often. mapRange remaps a value linearly from one range to
 * another.
 */
using UnityEngine;
using System.Collections;

public class GameSystem : MonoBehaviour
{
	public static GameSystem instance;

	public int seedToSetup = 256;
    private bool useSeed = true;
    private bool seedApplied;
    private static Hashtable randomIntegers;

	void Awake ()
    {   
		GameSystem.instance = this;
		// seedApplied is an instance field, so each new GameSystem instance reseeds with
		// seedToSetup, which resets the shared random sequence.
		if(useSeed && !seedApplied)
	    {
			setSeed(seedToSetup);
			seedApplied = true;
		}
    }

	public static void setSeed (int _seed)
	{
		Random.seed = _seed;
	}


	public static int RandomRange (int min, int max)
	{
		return Random.Range (min, max);
	}

    /// <summary>
    /// Example with min 0, max 3, allow 1 and history [2, 2]: a new 2 counts 2, which is more than
    /// 1. It becomes 3, wraps to 0 because max is exclusive, and the history resets to [0]. The
    /// history grows until such a bump clears it.
    /// </summary>
    public static int RandomRange(int min, int max, string key, int allow = 1)
    {
        if (randomIntegers == null)
        {
            randomIntegers = new Hashtable();
        }
        System.Collections.Generic.List<int> hashArray;
        var newRandom = Random.Range(min, max);
        if (randomIntegers.Contains(key))
        {
            hashArray = randomIntegers[key] as System.Collections.Generic.List<int>;
            int count = 0;
            foreach (var hashed in hashArray)
            {
                if (newRandom == hashed)
                {
                    count++;
                }
            }
            if (count > allow)
            {
                newRandom++;
                if (newRandom >= max)
                    newRandom = min;
                hashArray.Clear();
            }
            hashArray.Add(newRandom);
            // The key is removed here and added back at the end, because Hashtable.Add throws on
            // an existing key.
            randomIntegers.Remove(key);
        } else {
            hashArray = new System.Collections.Generic.List<int>();
            hashArray.Add(newRandom);
        }
        randomIntegers.Add(key, hashArray);

        return newRandom;

    }

	public static float RandomRange (float min, float max)
	{
		return Random.Range (min, max);
	}
    
	/// <summary>
	/// Example: mapRange(0, 10, 100, 200, 5) = 100 + 5 * 100 / 10 = 150. Values outside a1..a2
	/// extrapolate, and a1 == a2 divides by zero, giving infinity or NaN.
	/// </summary>
	public static float mapRange (float a1, float a2, float b1, float b2, float s)
	{
		return b1 + (s - a1) * (b2 - b1) / (a2 - a1);
	}
}
