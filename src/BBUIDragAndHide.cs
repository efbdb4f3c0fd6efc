/*
 * A menu panel that slides out of view and back: each call of gotButtonController (from its
 * button, or from a controller when a level is loaded) moves the panel by hideOffset and back.
 */
using UnityEngine;

namespace GallaDexUtility
{
	public class BBUIDragAndHide : MonoBehaviour
	{
		public Vector3 hideOffset = new Vector3(0f, -400f, 0f);
		public bool isHidden = false;

		public void gotButtonController()
		{
			isHidden = !isHidden;
			transform.localPosition += isHidden ? hideOffset : -hideOffset;
		}
	}
}

namespace RensaLor
{
	// The same panel, as the helicopter and new FPS controllers reach it.
	public class BBUIDragAndHide : GallaDexUtility.BBUIDragAndHide
	{
	}
}
