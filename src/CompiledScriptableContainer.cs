/*
 * Serializable asset that records which game type is selected and, for each of six games, a list
 * of entries. Each entry holds string data, nested string lists, the developer nickname, game
 * name, icon texture and version.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class CompiledScriptableContainer : ScriptableObject 
{
  [System.Serializable]
  public class ListContainer
  {
    public List<string> gameDataLists;
  }
  [System.Serializable]
  public class GameDataContainer
  {
    public List<string> gameData;
    /// <summary>
    /// Starts as an empty list; gameData has no initializer.
    /// </summary>
    public List<ListContainer> gameDataListsContainer = new List<ListContainer>();
    public string nickName;
    public string gameName;
    public Texture2D gameicon;
    public string gameVersion;
  }
  /// <summary>
  /// The menu copies this and uses it to pick which of the six lists below to read.
  /// </summary>
  public BBStaticData.GameType currentGameType;
  public List<GameDataContainer> flappyDataList;
  public List<GameDataContainer> beanShooterDataList;
  public List<GameDataContainer> zombiDataList;
  public List<GameDataContainer> tpsDesertDataList;
  public List<GameDataContainer> tpsForestDataList;
  public List<GameDataContainer> heligame;
}
