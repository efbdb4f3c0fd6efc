/*
 * Lists None and six top or bottom horizontal positions.
 */
using UnityEngine;
public enum Alignment
{
  None,
  CenterTop,
  LeftTop,
  RightTop,
  LeftBot,
  RightBot,
  CenterBott
}
