/*
 * Adds up frame time. Each time the total passes time seconds, it stops the attached particle
 * system, hands it back to LBVfxSpawnPool and starts counting again.
 */
using UnityEngine;

public class DespawnByTime : MonoBehaviour
{
    public float time = 3f;
    private float timer;
    private ParticleSystem partice;

	void Start ()
	{
	    if (partice == null)
	    {
	        partice = GetComponent<ParticleSystem>();
	    }
	}



	// Update is called once per frame
	void Update ()
	{
		timer += Time.deltaTime;
		if(this.timer > time)
		{
			// The timer is reset before despawning, so a pooled object that is reused starts a
			// full new countdown.
			this.timer = 0;
		    if (this.partice != null)
		    {
		        this.partice.Stop();
		    }
            LBVfxSpawnPool.instance.Despawn(partice);
		}
	}
}
