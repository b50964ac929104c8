/*
 * Serializable per-level data (a Time value and player, destination and fail positions) plus one
 * lazily created static instance whose currentLevel and LevelNumber survive scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelManager 
{
    private LevelManager()
    {}
    static LevelManager instance;
    public static LevelManager Instance
    {
        get {
            if (instance == null) {
                instance = new LevelManager();
            }
            return instance;
        }
    }
    [HideInInspector]
    public LevelManager currentLevel;
   public  int Time;
   [HideInInspector]
   public int LevelNumber;
   public PlayerPosition position;
   public DestinationPosition[] dPosition;
   public FailPosition fPosition;


}
