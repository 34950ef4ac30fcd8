/*
 * Seeds Unity's global Random generator once in Awake, so the draws that follow repeat from run to
 * run. The static RandomRange overloads wrap Random.Range. The keyed overload keeps a history list
 * for each key in a static Hashtable and shifts a value that has been drawn too often.
 */
using UnityEngine;
using System.Collections;

public class PredictableRandomizer : InstanceBehaviour
{
	public int seedToSetup = 256;
	
	
	bool useSeed = true;
	
	bool seedApplied = false;	
	
	void Awake()
	{
		base.Awake();
		
		if (useSeed && !seedApplied)
		{
			setSeed(seedToSetup);
			seedApplied = true;
		}
	}

	
	public static void setSeed(int _seed)
	{
		// This seed sets the shared global state, so it affects every caller of
		// UnityEngine.Random.
		Random.seed = _seed;
		
	}
	
	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max);
	}

    static Hashtable randomIntegers;
	
	/// <summary>
	/// When a draw matches more than allow earlier values in this key's history, it moves to the
	/// next integer, wraps from max back to min, and clears the history. Example: min 0, max 3,
	/// allow 1, history [2,2], draw 2. The count is 2 &gt; 1, so the value becomes 3, which wraps
	/// to 0, and the history ends as [0].
	/// </summary>
	public static int RandomRange(int min, int max, string key, int allow = 1)
	{
		if (randomIntegers == null)
		{
            randomIntegers = new Hashtable();
		}

        System.Collections.Generic.List<int> ints = null;
        int val = Random.Range(min, max);
        if (randomIntegers.Contains(key))
        {
            ints = randomIntegers[key] as System.Collections.Generic.List<int>;

            int counter = 0;
            foreach (int previous in ints)
            {
                if (val == previous)
                {
                    counter++;                    
                }
            }

            if (counter > allow)
            {
                val++;
                if (val >= max)
                    val = min;
                ints.Clear();
            }

            ints.Add( val );
            // The entry is removed here because Hashtable.Add below throws if the key already
            // exists.
            randomIntegers.Remove(key);
        }
        else
        {
            ints = new System.Collections.Generic.List<int>();
            ints.Add(val);
        }
        randomIntegers.Add(key, ints);


        

		return val;
	}
	
	public static float RandomRange(float min, float max)
	{
		return Random.Range(min, max);	
	}
}
