/*
 * Loads garage item prefabs with Resources.Load from paths of the form Garage/<directory>/<id>.
 * Cars also have variants whose paths end in _LOD and _Garage. The directory comes from a
 * BuyableItemType name or is found by matching the start of the id against the enum names. Unload
 * frees unused assets and then forces a garbage collection.
 */
using System;
using System.Linq;
using UnityEngine;

public class AssetsLoader
{
	public static void Unload() {
		Resources.UnloadUnusedAssets();
		GC.Collect ();
	}
	
	public static BuyableItemView Load(string id) {
		return Load(id, GetItemDirectory(id));
	}
	
	public static BuyableItemView Load(string id, BuyableItemType type) {
		return Load(id, type.ToString());
	}

	public static BuyableItemView Load(string id, string directory) {
		var name = GetFileName(id, directory);
		return LoadResource<BuyableItemView>(name);
	}
	
	public static CarBuyableItemView LoadCar(string id) {
		var name = GetFileName(id, BuyableItemType.Car.ToString());
		return LoadResource<CarBuyableItemView>(name);
	}
	
	public static GameObject LoadCarLod(string id) {
		var name = GetFileName(id, BuyableItemType.Car.ToString()) + "_LOD";
		return LoadResource<GameObject>(name);
	}
	
	public static CarResources LoadGarageCar(string id) {
		var name = GetFileName(id, BuyableItemType.Car.ToString()) + "_Garage";
		return LoadResource<CarResources>(name);
	}

	/// <summary>
	/// Resources.Load returns null when nothing of type T exists at the path, so every loader here
	/// can return null.
	/// </summary>
	public static T LoadResource<T>(string fileName) where T : UnityEngine.Object {
		return Resources.Load<T>(fileName);
	}
	
	
	public static string GetFileName(string id, string directory) {
		return "Garage/" + directory + "/" + id;
	}

	/// <summary>
	/// Returns the first enum name that the id starts with, or null if none does. For example, the
	/// id "Car12" gives "Car". With null, GetFileName still builds "Garage//Car12" through string
	/// concatenation.
	/// </summary>
	public static string GetItemDirectory(string id) {
		var list = Enum.GetNames(typeof(BuyableItemType));
		return list.FirstOrDefault(id.StartsWith);
	}
}
