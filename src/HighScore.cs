/// <summary>
/// HighScore objects to put in the score list
/// </summary>
public class HighScore
{
    /// <summary>
    /// Plain data holder with a name and a score value.
    /// </summary>
    public string Name;
    public float Score;

    public HighScore(string name, float score)
    {
        this.Name = name;
        this.Score = score;
    }
}
