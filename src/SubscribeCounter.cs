/*
 * Shows how many listed PlayerPrefs keys are still unset, hiding itself when none remain or the
 * network is not connected.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

public class SubscribeCounter : InstanceBehaviour 
{
    public TextMeshProUGUI counterLabel;
    public List<string> keys = new List<string>();
	
	// Use this for initialization
	void Start () 
	{
        UpdateCounter();
	}
	
	public void UpdateCounter()
    {
        int count = 0;
        for (int i = 0; i < keys.Count; i++)
        {
            // Counts only missing keys; for example three keys with one set gives 2.
            if (!PlayerPrefs.HasKey(keys[i]))
                count++;
        }
        if (count == 0 || NPBinding.NetworkConnectivity.IsConnected == false )
        {
            gameObject.SetActive(false);            
        }
        else
        {
            counterLabel.text = count.ToString();
        }
    }
}
