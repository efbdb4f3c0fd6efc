/*
 * On the toy war's player: holds the won panels of the player's HUD (the root panel and the panel in
 * it), which the game controller shows when the level is won.
 */
using UnityEngine;

public class BBSetRendererColor : MonoBehaviour
{
	public GameObject rootPanelWon;
	public GameObject PanelWon;
}
