/*
 * Names three drive layouts: front, rear or all wheels.
 */
using UnityEngine;
namespace galladex.raceShare
{
  enum CarDriveType
  {
    FrontWheelDrive,
    RearWheelDrive,
    FourWheelDrive
  }
}
