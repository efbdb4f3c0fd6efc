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
	// new FPS levels, "piece#slot#sprite" and the settings lines: three soldiers on the isle, four in the desert
	public string demoDataNewFpsGameISLE = "E#1#enemy_soldier_MP5KA4_stand_move&E#6#enemy_soldier_blaster_prone_still"
		+ "&E#10#enemy_soldier_deagle_crounch_move&SET#ENEDAM#2&SET#PLADAM#50&SET#USEFIRSTP#False";
	public string demoDataNewFpsGameFOREST = "E#0#enemy_soldier_RPG_stand_still&E#3#enemy_soldier_m87tpomp_crounch_move"
		+ "&E#5#enemy_soldier_grenade_stand_move&E#9#enemy_soldier_M79Launcher_prone_still&SET#ENEDAM#3&SET#PLADAM#40&SET#USEFIRSTP#True";
	// a room of six pieces: the soldier on the first, a walking and a crawling zombie further in
	public string demoDataDungeonGame = "%GENCONF%#PlayerDamageToApply#40&%GENCONF%#ZombiDamageToApply#20&%GENCONF%#LookAtSensitivity#2"
		+ "&%PROP%IMAGE#floor(0)#POS#0&%PROP%IMAGE#wall(1)#POS#1&%PROP%IMAGE#corner(2)#POS#5&%PROP%IMAGE#stairs(3)#POS#6"
		+ "&%PROP%IMAGE#barrel(4)#POS#10&%PROP%IMAGE#crate(5)#POS#11&%PLAYER%POS#0&%ZOMBI%POS#6#TYPE#1&%ZOMBI%POS#10#TYPE#3";
}
