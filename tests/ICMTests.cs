using System.Linq;
using Xunit;

namespace PokerMateICM.Tests
{
  public class ICMTests
  {
    // Checks each player's equity to four places, and that together they pay out the prize pool.
    static void AssertEquities(double[] expected, double[] payouts, double[] stacks)
    {
      double[] eq = stacks.Select((_, i) => ICM.ICM.getEquity(payouts, stacks, i)).ToArray();
      for (int i = 0; i < eq.Length; i++)
      {
        Assert.Equal(expected[i], eq[i], 4);
      }
      Assert.Equal(payouts.Sum(), eq.Sum(), 9);
    }

    [Fact]
    public void KnownTable()
    {
      AssertEquities(new[] { 38.3929, 32.75, 28.8571 }, new double[] { 50, 30, 20 }, new double[] { 5000, 3000, 2000 });
    }

    [Fact]
    public void ZeroStacksFinishLastAndShareWhatIsLeft()
    {
      AssertEquities(new double[] { 60, 60, 60, 0 }, new double[] { 100, 50, 30, 0 }, new double[] { 1000, 1000, 1000, 0 });
      // Once no chips are left, the remaining places are shared equally.
      AssertEquities(new double[] { 100, 10, 10 }, new double[] { 100, 20, 0 }, new double[] { 1000, 0, 0 });
    }
  }
}
