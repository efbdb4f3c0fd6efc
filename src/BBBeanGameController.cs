/*
 * The bean game's controller, as far as the drag handler reaches it: the level being edited and
 * the settings of the spawn points dropped on its board (piece name, value, level).
 */
using UnityEngine;
using System.Collections.Generic;

public class BBBeanGameController : MonoBehaviour
{
	public int currentLevelId = 0;
	public List<string[]> spawnObjectSettings = new List<string[]>();

	public void gotCurrentSpawnObjectSetting(string[] setting)
	{
		spawnObjectSettings.Add(setting);
		Debug.Log("gotCurrentSpawnObjectSetting : " + string.Join(" ", setting));
	}
}
