using UnityEngine;

/// <summary>
/// On each car prefab: the body's material (colour "_DiffuseColor").
/// </summary>
public class PlayShare : MonoBehaviour {

	public Material bodyMaterial;
}
