/*
 * Marks the rating panel on the toy war player's HUD (the ButtonRating_1..5 container); the game
 * controller finds the panel by this component and shows or hides it.
 */
using UnityEngine;

public class BBDrawContainerControl : MonoBehaviour
{
}
