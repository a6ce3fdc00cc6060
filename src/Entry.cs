namespace PokerMateICM
{
  // One place of the table. A value type: callers change a copy and write it back with Entries.Set.
  public struct Entry
  {
    public int pos;
    public int payout;
    public int stack;
    public double estimated;
  }
}
