/// <summary>
/// Holds one leaderboard rival: the score, the rank and the user id fixed at construction, plus a
/// display name set afterwards from the loaded profile.
/// </summary>
public class Player
{
    private long score;
    private int rank;
    private string userID;
    private string name;

    public Player(long score, int rank, string userID)
    {
        this.score = score;
        this.rank = rank;
        this.userID = userID;
    }

    public long GetScore()
    {
        return score;
    }

    public int GetRank()
    {
        return rank;
    }

    public string GetUserID()
    {
        return userID;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string name)
    {
        this.name = name;
    }
}
