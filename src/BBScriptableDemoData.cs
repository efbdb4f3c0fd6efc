/*
 * The demo levels that the level editors load with their "Load Demo" buttons, one a kind of game,
 * each in the format that its editor saves.
 */
using UnityEngine;

public class BBScriptableDemoData : ScriptableObject
{
	public string demoData3DGame = string.Empty;
	// new FPS levels, "piece#slot#sprite" and the settings lines: three soldiers on the isle, four in the desert
	public string demoDataNewFpsGameISLE = "E#1#enemy_soldier_MP5KA4_stand_move&E#6#enemy_soldier_blaster_prone_still"
		+ "&E#10#enemy_soldier_deagle_crounch_move&SET#ENEDAM#2&SET#PLADAM#50&SET#USEFIRSTP#False";
	public string demoDataNewFpsGameFOREST = "E#0#enemy_soldier_RPG_stand_still&E#3#enemy_soldier_m87tpomp_crounch_move"
		+ "&E#5#enemy_soldier_grenade_stand_move&E#9#enemy_soldier_M79Launcher_prone_still&SET#ENEDAM#3&SET#PLADAM#40&SET#USEFIRSTP#True";
	public string demoDataDungeonGame = string.Empty;
}
