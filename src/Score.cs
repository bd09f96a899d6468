/*
 * Stores one result's points, margin, date and rank. It compares results by points alone and
 * builds the query string that submits a result with the owner's details.
 */
using System;
using UnityEngine;
[Serializable]
public class Score : ScriptableObject
{
    public  int points;
    public  int margin;
    public  string date;
    /// <summary>
    /// Set by Owner.RecordScore when the score places in the table; otherwise it keeps its default
    /// of 0.
    /// </summary>
    public  int rank;
    public static  Score CreateInstance(int myPoints, int myMargin, string myDate)
    {
        Score score = (Score)ScriptableObject.CreateInstance(typeof(Score));
        score.points = myPoints;
        score.margin = myMargin;
        score.date = myDate;
        return score;
    }
    /// <summary>
    /// Margin is ignored, and equal points do not count as better.
    /// </summary>
    public virtual  bool BetterPoints(Score otherScore)
    {
        return points > otherScore.points;
    }
    public virtual  string GetUploadString()
    {
        Debug.Log("Upload to server called.");
        // Returns null rather than a request string when there is no network or when submitting is
        // turned off; callers must handle null.
        if ((iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable)) {
            Debug.Log("Upload fail: no connection");
            return null;
        }
        else if (!Game.ALLOW_SUBMIT_SCORES) {
            Debug.Log("Upload fail: player permission denied");
            return null;
        }
        else {
            // The name is escaped, so & or = in it stay part of the name; the date goes in as it is.
            return "http://www.scores.example/paperfootball3D/appconfig/uploadscore.php?device_id=" + Game.OWNER.deviceID + "&displayname=" + WWW.EscapeURL(Game.OWNER.ownerName) + "&points=" + points + "&margin=" + margin + "&kick=" + Game.OWNER.kickModeBest + "&date=" + date + "&version=" + Game.VERSION;
        }
    }
}
