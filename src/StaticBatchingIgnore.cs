/*
 * Marker: meshes on or below its object skip static batching.
 */
using UnityEngine;
using ObreDor;

public class StaticBatchingIgnore : MonoBehaviour
{
}
