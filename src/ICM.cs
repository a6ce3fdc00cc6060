namespace ICM
{
  public class ICM
  {
    /// <summary>
    /// The prize that player (an index into stacks) can expect under the Independent Chip Model:
    /// of the players not yet placed, each takes the next place with a chance equal to its share
    /// of their chips. payouts[k] is the prize for place k+1.
    /// </summary>
    public static double getEquity(double[] payouts, double[] stacks, int player)
    {
      // Places after the last paying one add nothing, so the recursion stops there.
      int paid = payouts.Length;
      while (paid > 0 && payouts[paid - 1] == 0)
      {
        paid--;
      }
      return getEquity(payouts, paid, stacks, new bool[stacks.Length], 0, player);
    }

    static double getEquity(double[] payouts, int paid, double[] stacks, bool[] placed, int place, int player)
    {
      if (place >= paid)
      {
        return 0;
      }
      double chips = 0;
      int left = 0;
      for (int i = 0; i < stacks.Length; i++)
      {
        if (!placed[i])
        {
          chips += stacks[i];
          left++;
        }
      }
      double equity = 0;
      for (int i = 0; i < stacks.Length; i++)
      {
        // A player without chips finishes behind every player with chips. Once only such players
        // are left, they take the remaining places with equal chances.
        double chance = chips > 0 ? stacks[i] / chips : 1.0 / left;
        if (placed[i] || chance == 0)
        {
          continue;
        }
        if (i == player)
        {
          equity += chance * payouts[place];
        }
        else
        {
          placed[i] = true;
          equity += chance * getEquity(payouts, paid, stacks, placed, place + 1, player);
          placed[i] = false;
        }
      }
      return equity;
    }
  }
}
