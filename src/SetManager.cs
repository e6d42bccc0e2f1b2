using UnityEngine;
using System.Collections.Generic;

public class SetManager {

	public static SetManager Instance;

	public bool SoundMute = false;
	public bool UseMirrors = true;

	/* Camera view 0..3 */
	public int CameraType = 0;

	/* 0 tilt, 1 buttons, 2 wheel */
	public int ControlType = 1;

	/* The car's mirrors, filled by GameMgr.InitPlayer */
	public List<GameObject> mirrorList = new List<GameObject>();

	public SetManager()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows or hides each mirror.
	/// </summary>
	public void SetUseMirrors(bool b)
	{
		foreach (GameObject mirror in mirrorList) {
			mirror.SetActive (b);
		}
	}
}
