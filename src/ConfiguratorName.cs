/*
 * On Start, shows the current configuration's name in the assigned TextMeshPro label.
 */
using UnityEngine;
using TMPro;

public class ConfiguratorName : MonoBehaviour {

	// Use this for initialization
	void Start () {
		label.text = Configurator.Instance.CurrentConfiguration.name;

	}
	public  TextMeshProUGUI label;
	
	
}
