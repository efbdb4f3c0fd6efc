/*
 * The demo levels that the level editors load with their "Load Demo" buttons, one a kind of game,
 * each in the format that its editor saves.
 */
using UnityEngine;

public class BBScriptableDemoData : ScriptableObject
{
	// The helicopter game: the lines of a saved level, space separated. "<slot><sprite name>" puts a
	// palette piece on a board slot, "%<slot>%<setting>%<text>" gives the piece its settings.
	public string demoData3DGame =
		"%0%playerHelisetting%playerHeliSettings#0#0.01#100#100 0#heliPlayer#0#Player#Apache#0 " +
		"%40%enemyTanksetting%enemyTankSettings#40#100#10#3.5 40#enemyTank#0#Tank#T90#0 " +
		"%64%enemyHelisetting%enemyHeliSettings#64#10#100#30 64#enemyHeli#0#Heli#Hind#0 " +
		"%118%enemyTurretsetting%enemyTurretSettings#118#100#5 118#enemyturret#0#Turret#Sam#0 " +
		"26#static#0#$1$#House#1 50#static#2#$2$#Tower#1";
	public string demoDataNewFpsGameISLE = string.Empty;
	public string demoDataNewFpsGameFOREST = string.Empty;
	public string demoDataDungeonGame = string.Empty;
}
