/*
 * Keeps one rail switch's direction in switchState and keeps its Animator and its button sprite in
 * step with it. A button click calls goyRailSwitchButton with the button object, which flips the
 * state, swaps that button's sprite to the new direction and fires the matching Animator trigger.
 * goTurnSwitch and goStraightSwitch instead force one direction and find the button inside
 * controlCanvas themselves. Start must run first, because it caches the Animator that every
 * switching method uses.
 */
using UnityEngine;
using UnityEngine.UI;

// This script controls one rail switch point segment. The switch either sends the train
// straight ahead or turns it in the bending direction.

// If the point switch is configured for manual switching (useManualSwitching = true)
// then the user will see the control overlay canvas, otherwise the canvas is hidden.

namespace GallaDex.TrackAndTrainFramework
{
	public class BBRotateRailSwitch : MonoBehaviour {

		public enum SwitchState
		{
			GoAhead, GoTurn
		}
		public SwitchState switchState;

		public struct SwitchMessageStruct
		{
			public SwitchState switchState;
			public GameObject senderGameObject;
		}

		public Sprite imageGoAhead, imageGoTurn;

		public Vector3 rotationGoTurn,rotationGoAhead;
		public Transform angleReference;
		public float angleToStopGoTurn = 163.1f;
		public float startingGoAheadAngle;

		public Canvas controlCanvas;
		Animator anim;

		public bool useManualSwitching = true;

		/// <summary>
		/// Trigger names are hashed once per instance so each SetTrigger call skips a string
		/// lookup; the names must match the trigger parameters in the Animator controller.
		/// </summary>
		int goTurnHash = Animator.StringToHash("goTurn");
		int goStraightHash = Animator.StringToHash("goStraight");	
				
		void Start () {

			anim = GetComponent<Animator>();

			// Only the canvas rendering is disabled here, and goTurnSwitch and goStraightSwitch
			// still set a sprite through controlCanvas, so it must be assigned even when manual
			// switching is off.
			if(!useManualSwitching)
			{
				controlCanvas.enabled = false;
			}

			startingGoAheadAngle = Vector3.Angle(transform.forward, angleReference.position - transform.position);

		}

		/// <summary>
		/// Toggles the switch: GoAhead becomes GoTurn with the turn sprite, and GoTurn becomes
		/// GoAhead with the straight sprite. _go must carry an Image component.
		/// </summary>
		public void goyRailSwitchButton(GameObject _go)
		{
			switch(switchState)
			{
			case SwitchState.GoAhead:
				_go.GetComponent<Image>().sprite = imageGoTurn;
				switchState = SwitchState.GoTurn;
				anim.SetTrigger(goTurnHash);
				break;
			case SwitchState.GoTurn:
				_go.GetComponent<Image>().sprite = imageGoAhead;
				anim.SetTrigger(goStraightHash);
				switchState = SwitchState.GoAhead;
				break;
			}

		}

		public void goyRailSwitchButton(GameObject _go, bool isRemoteCommand)
		{
			switch(switchState)
			{
			case SwitchState.GoAhead:
				_go.GetComponent<Image>().sprite = imageGoTurn;
				switchState = SwitchState.GoTurn;
				anim.SetTrigger(goTurnHash);
				break;
			case SwitchState.GoTurn:
				_go.GetComponent<Image>().sprite = imageGoAhead;
				anim.SetTrigger(goStraightHash);
				switchState = SwitchState.GoAhead;
				break;
			}

		}

		///<summary>
		/// Sets the switch to the turning direction and updates the
		/// control button image.
		/// </summary>
		public void goTurnSwitch() 
		{
			anim.SetTrigger(goTurnHash);
			switchState = SwitchState.GoTurn;

			// Updates the first Button found under the canvas.
			controlCanvas.GetComponentInChildren<Button>().gameObject.GetComponent<Image>().sprite = imageGoTurn;
		}
		///<summary>
		/// Sets the switch to the straight ahead direction and updates the
		/// control button image.
		/// </summary>
		public void goStraightSwitch() 
		{
			anim.SetTrigger(goStraightHash);
			switchState = SwitchState.GoAhead;
			controlCanvas.GetComponentInChildren<Button>().gameObject.GetComponent<Image>().sprite = imageGoAhead;
		}

	}

}
