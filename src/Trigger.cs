/*
 * Reports a field goal to Game.GAME when an object tagged "ball" enters this trigger, choosing the
 * message by the current game mode.
 */
using System;
using UnityEngine;
[Serializable]
public class Trigger : MonoBehaviour
{
    public virtual  void OnTriggerEnter(Collider other)
    {
        if ((other.tag == "ball")) {
            // Any mode other than MATCH or KICK ignores the ball.
            switch (Game.MODE) {
            case ("MATCH") :
                Game.GAME.SendMessage("MatchFieldGoal");
                break;
            case ("KICK") :
                Game.GAME.SendMessage("KickFieldGoal");
                break;
            }
        }
    }
}
