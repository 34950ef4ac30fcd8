using UnityEngine;


namespace TMPro.Examples
{
	public class Benchmark03 : MonoBehaviour
	{
		
		public int SpawnType;
		public Font TheFont;
		public int NumberOfNPC = 12;


		void Awake()
		{

		}


		// Use this for initialization
		void Start()
		{
			// Spawns NumberOfNPC copies of a single "@", all overlapping at the origin. SpawnType
			// 0 uses TextMeshPro and any other value uses the legacy TextMesh.
			for (int i = 0; i < NumberOfNPC; i++)
			{
				if (SpawnType == 0)
				{
					GameObject go = new GameObject(); //Create GameObject
					go.transform.position = new Vector3(0,0,0);

					// Add an instance of the TextMeshPro component
					TextMeshPro textMeshPro = go.AddComponent<TextMeshPro>();

					// Set the text value
					textMeshPro.fontSize = 96;
					textMeshPro.text = "@";
					textMeshPro.color = new Color32(255, 255, 0, 255);
				}
				else
				{
					GameObject go = new GameObject(); //Create GameObject
					go.transform.position = new Vector3(0, 0, 0);

					// Add an instance of the TextMesh component
					TextMesh textMesh = go.AddComponent<TextMesh>();

					// Set the font material
					textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
					textMesh.font = TheFont;
					textMesh.anchor = TextAnchor.MiddleCenter;
					textMesh.fontSize = 96;
					textMesh.color = new Color32(255, 255, 0, 255);
					textMesh.text = "@";
				}
			}

		}
		
		
	}
}
