/*
 * Holds the throttle, brake and steer buttons' states set by UI calls, and each frame copies them
 * into lineCarControl. Under control type 0 steer comes from the device's tilt, otherwise from the
 * left and right flags. SwitchController shows the chosen type's buttons through GameView's
 * ButtonDict.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The player's controls: 0 tilt, 1 buttons, 2 wheel. Each frame it drives lineCarControl.
/// </summary>
public class InputSystem : MonoBehaviour {

	/// <summary>
	/// The instance whose Awake ran last.
	/// </summary>
	public static InputSystem inputSystem;
	public LineCarControl lineCarControl;
	public bool left;
	public bool right;

	private bool throttle;
	private bool brake;
	/// <summary>
	/// Starts at 0, tilt, until SwitchController is called.
	/// </summary>
	private int controlType;

	// GameView's buttons of each control type.
	private static readonly string[][] controls = {
		new string[] { GameView.btnThrottleG, GameView.btnBrakeG },
		new string[] { GameView.btnThrottleA, GameView.btnBrakeA, GameView.btnSteerLeft, GameView.btnSteerRight },
		new string[] { GameView.btnThrottleW, GameView.btnBrakeW, GameView.btnSteerLeft, GameView.btnSteerRight }
	};

	void Awake()
	{
		inputSystem = this;
	}

	public void Accel(bool b)
	{
		throttle = b;
	}

	public void Brake(bool b)
	{
		brake = b;
		// Braking also switches the car's rear light through GameMgr.
		GameMgr.Instance.SetCarRearLight (b);
	}

	/// <summary>
	/// Shows the control set of that type and hides the others.
	/// </summary>
	public void SwitchController(int type)
	{
		controlType = type;
		// Every name in every set must be in ButtonDict, else the lookup throws; a type outside 0
		// to 2 throws too.
		Dictionary<string, Button> buttons = ViewPresenterMono<GameViewPresenter, GameView>.Instance.ViewComponent.ButtonDict;
		// Hiding all first, then showing, matters because the steer buttons belong to two sets.
		foreach (string[] set in controls) {
			foreach (string name in set) {
				buttons[name].gameObject.SetActive (false);
			}
		}
		foreach (string name in controls[type]) {
			buttons[name].gameObject.SetActive (true);
		}
	}

	void Update()
	{
		// Nothing is driven until a car is assigned.
		if (lineCarControl == null) {
			return;
		}
		if (controlType == 0) {
			lineCarControl.steer = Mathf.Clamp (Input.acceleration.x, -1, 1);
		} else {
			// Both held gives 0; only left gives -1.
			lineCarControl.steer = (right ? 1 : 0) - (left ? 1 : 0);
		}
		lineCarControl.throttle = throttle;
		lineCarControl.brake = brake;
	}
}
