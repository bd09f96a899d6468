/*
 * Holds the device owner's profile, a five-slot high-score table and kick-mode streak values, and
 * mirrors them to PlayerPrefs. CreateInstance leaves the score slots null, so ReadScoresFromPrefs
 * must fill them before WriteScoresToPrefs or any comparison reads them. RecordScore does this
 * itself: it reloads the table, inserts the new score and writes all five slots back.
 */
using System;
using UnityEngine;
[Serializable]
public class Owner : ScriptableObject
{
    public  string deviceID;
    public  string ownerName;
    public  Score[] scores;
    public  int kickModeStreak;
    public  int kickModeBest;
    public static  Owner CreateInstance()
    {
        Owner owner = (Owner)ScriptableObject.CreateInstance(typeof(Owner));
        owner.deviceID = iPhoneSettings.uniqueIdentifier;
        owner.ownerName = String.Empty;
        // All five slots start as null until ReadScoresFromPrefs fills them.
        owner.scores = new Score[5];
        owner.kickModeStreak = 0;
        return owner;
    }
    public virtual  string GetName()
    {
        return ownerName;
    }
    public virtual  void SetName(string myName)
    {
        ownerName = myName;
        PlayerPrefs.SetString("_ownerName", myName);
    }
    public virtual  void ReadDataFromPrefs()
    {
        // Missing keys read as an empty name and a best of 0, PlayerPrefs' defaults.
        ownerName = PlayerPrefs.GetString("_ownerName");
        kickModeBest = PlayerPrefs.GetInt("_kickModeBest");
    }
    public virtual  void ReadScoresFromPrefs()
    {
        for (int i = 0; i < scores.Length; i++) {
            // Keys are numbered 1 to 5 while the array is indexed 0 to 4; a slot never saved reads
            // as 0 points, 0 margin and an empty date.
            scores[i] = Score.CreateInstance(PlayerPrefs.GetInt("points" + (i + 1)), PlayerPrefs.GetInt("margin" + (i + 1)), PlayerPrefs.GetString("date" + (i + 1)));
        }
    }
    public virtual  void UpdateKickModeBest()
    {
        // The best only changes, and is only saved, when the streak is strictly higher.
        if (kickModeStreak > kickModeBest) {
            kickModeBest = kickModeStreak;
            PlayerPrefs.SetInt("_kickModeBest", kickModeBest);
        }
    }
    /// <summary>
    /// Inserts by points: with stored points 30, 25, 20, 15, 10 and a new 22, the score beats 10,
    /// 15 and 20 but not 25. It takes rank 3, the lower entries shift down, and the 10 is dropped.
    /// </summary>
    public virtual  void RecordScore(Score score)
    {
        ReadScoresFromPrefs();
        // The comparison is strict, so a score equal to the fifth entry is not placed and its rank
        // stays unchanged.
        if (score.BetterPoints(scores[4])) {
            if (score.BetterPoints(scores[3])) {
                if (score.BetterPoints(scores[2])) {
                    if (score.BetterPoints(scores[1])) {
                        if (score.BetterPoints(scores[0])) {
                            scores[4] = scores[3];
                            scores[3] = scores[2];
                            scores[2] = scores[1];
                            scores[1] = scores[0];
                            scores[0] = score;
                            score.rank = 1;
                        }
                        else {
                            scores[4] = scores[3];
                            scores[3] = scores[2];
                            scores[2] = scores[1];
                            scores[1] = score;
                            score.rank = 2;
                        }
                    }
                    else {
                        scores[4] = scores[3];
                        scores[3] = scores[2];
                        scores[2] = score;
                        score.rank = 3;
                    }
                }
                else {
                    scores[4] = scores[3];
                    scores[3] = score;
                    score.rank = 4;
                }
            }
            else {
                scores[4] = score;
                score.rank = 5;
            }
        }
        // The table is written back even when the new score did not place.
        WriteScoresToPrefs();
    }
    public virtual  void WriteScoresToPrefs()
    {
        for (int i = 0; i < scores.Length; i++) {
            PlayerPrefs.SetInt("points" + (i + 1), scores[i].points);
            PlayerPrefs.SetInt("margin" + (i + 1), scores[i].margin);
            PlayerPrefs.SetString("date" + (i + 1), scores[i].date);
        }
    }
}
