/*
 * Selects the speed unit: miles or kilometres per hour.
 */
using UnityEngine;
namespace galladex.raceShare
{
  enum SpeedType
  {
    MPH,
    KPH
  }
}
