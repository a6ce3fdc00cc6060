/*
 * Holds the ordered list of table rows, each with a position, payout, chip stack and estimated
 * equity, which the adapter shows and which the activity and swipe handler edit in place.
 * Positions are numbered 1..n as rows are added, and removing a row does not renumber them.
 */
using System.Collections.Generic;
using Android.Util;

namespace PokerMateICM
{
  public class Entries
  {
    static string TAG = "PokerMateICMEntries";
    private List<Entry> entries;

    public void RemoveAt(int position)
    {
      entries.RemoveAt(position);
    }
    public void LogDump()
    {
      for( int i=0; i<entries.Count; i++ )
      {
        int s = entries[i].stack;
        int p = entries[i].payout;
        Log.Info(TAG, string.Format("{0}: {1},{2}", i, s, p));        
      }
    }
    public List<Entry> GetEntries()
    {
      return entries;
    }
    public int Count
    {
      get
      {
        return entries.Count;
      }
    }
    public Entry Get(int i)
    {
      return entries[i];      
    }
    public void Set(int i, Entry e)
    {
      entries[i] = e;
    }

    /// <summary>
    /// Starts with four rows with payouts 100, 50, 30 and 0, each with a 1000 stack and unknown
    /// equity.
    /// </summary>
    public Entries()
    {
      entries = new List<Entry>();
      Add(100, 1000);
      Add(50, 1000);
      Add(30, 1000);
      Add(0, 1000);
    }
    /// <summary>
    /// Rebuilds rows from parallel arrays, where index i of each array forms row i.
    /// </summary>
    public Entries(int[] payouts, int[] stacks, double[] estimates)
    {
      entries = new List<Entry>();
      for (int i = 0; i < payouts.Length; i++)
      {
        Add(payouts[i], stacks[i], estimates[i]);
      }
    }

    // Adds a new entry. If estimate is left out (-1) it's regarded as unknown and shown as 'N/A'
    public void Add(int payout, int stack, double estimate = -1.0)
    {
      Entry en = new Entry();
      en.pos = entries.Count + 1;
      en.payout = payout;
      en.stack = stack;
      en.estimated = estimate;
      entries.Add(en);
    }
  }
}
