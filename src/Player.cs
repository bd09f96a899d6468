/*
 * Creates a match participant with its number, name and type, and with goal counts and score set
 * to zero.
 */
using System;
using UnityEngine;
[Serializable]
public class Player : ScriptableObject
{
    public  int playerNumber;
    public  string playerName;
    public  string playerType;
    public  int touchDownsThisMatch;
    public  int fieldGoalsThisMatch;
    public  int currentScore;
    public static  Player CreateInstance(int myNum, string myName, string myType, Match myMatch)
    {
        // The match is only checked for existence; without one, no player is created and null is
        // returned.
        if (!myMatch) {
            Debug.Log("Error: trying to create a player before a match has been created.");
            return null;
        }
        Player player = (Player)ScriptableObject.CreateInstance(typeof(Player));
        player.playerNumber = myNum;
        player.playerName = myName;
        player.playerType = myType;
        player.touchDownsThisMatch = 0;
        player.fieldGoalsThisMatch = 0;
        player.currentScore = 0;
        return player;
    }
}
