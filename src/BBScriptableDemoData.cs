/*
 * The demo levels that the level editors load with their "Load Demo" buttons, one a kind of game,
 * each in the format that its editor saves.
 */
using UnityEngine;

public class BBScriptableDemoData : ScriptableObject
{
	public string demoData3DGame = string.Empty;
	public string demoDataNewFpsGameISLE = string.Empty;
	public string demoDataNewFpsGameFOREST = string.Empty;
	public string demoDataDungeonGame = string.Empty;
}
