/* FRAMEDATA
 * CONTAINS FRAMERELATED DATA
 * IE- FRAMETOTAL
 */

public class FrameData
{
    //Frame Scores
    public int frameTotal; //Total score for frame
    public int frameBall1; //Pins knocked down with first bowl
    public int frameBall2; //Pins Knocked down with second bowl
    public int frameBonus; //Pins knocked down during bonus frame
    public bool doneFirstThrow;
    public bool doneSecondThrow;
    public bool doneBonusThrow;
    public bool isStrike; //Calculation if player got a strike
    public bool isSpare; //Calculation if player got a spare
    public bool isGutter; //Calculation if player got a gutter
    public bool isDouble; //Calculation if player got a double(two strikes in a row)
    public bool isTurkey; //Calculation to see if player got a turkey(three strikes in a row)
    public bool frameDone; //Completition states to be used to stop user control
}
