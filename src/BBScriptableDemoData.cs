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
	// a room of six pieces: the soldier on the first, a walking and a crawling zombie further in
	public string demoDataDungeonGame = "%GENCONF%#PlayerDamageToApply#40&%GENCONF%#ZombiDamageToApply#20&%GENCONF%#LookAtSensitivity#2"
		+ "&%PROP%IMAGE#floor(0)#POS#0&%PROP%IMAGE#wall(1)#POS#1&%PROP%IMAGE#corner(2)#POS#5&%PROP%IMAGE#stairs(3)#POS#6"
		+ "&%PROP%IMAGE#barrel(4)#POS#10&%PROP%IMAGE#crate(5)#POS#11&%PLAYER%POS#0&%ZOMBI%POS#6#TYPE#1&%ZOMBI%POS#10#TYPE#3";
}
