using System.Collections.Generic;

/* SCOREDATA
 * CONTAINS PLAYERSPECIFIC DATA
 * IE- SCORE
 */

public class ScoreData
{
    public string playerName;
    public List<FrameData> frames;
    public int totalScore;
    
    public int currentFrame;
    public int currentBowl;
    public int currentStrikesInRow;
    public int currentSparesInRow;
    /// <summary>
    /// Counts strikes whose bonus has not yet been applied; cleared when StrikeHandler pays them.
    /// </summary>
    public int checkStrikesInRow; //Used to count turkeys
    public int numGutters;
	public bool gameFinished;
}
