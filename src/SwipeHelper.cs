/*
 * Lets the user swipe a row left or right to delete it; the up and down drag flags are set, but
 * OnMove never reorders rows. After a deletion the remaining stacks move up while the payout
 * column stays in place, and positions are renumbered.
 */
using Android.Util;

using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;

using System.Linq;

namespace PokerMateICM
{
  public class SwipeHelper : ItemTouchHelper.SimpleCallback
  {
    static string TAG= "PokerMateICMSwipeHelper";

    EntriesAdapter mEntriesAdapter;

    public SwipeHelper(EntriesAdapter e) : base(ItemTouchHelper.Up | ItemTouchHelper.Down, ItemTouchHelper.Left | ItemTouchHelper.Right)
    {
      mEntriesAdapter = e;
    }
    public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
    {
      return false;
    }
    public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
    {            
      // Re-assign payouts 
      int[] p = mEntriesAdapter.mEntries.GetEntries().Select(x => x.payout).ToArray();              
      // Payouts were copied before the removal, and row i gets back the payout that index i had,
      // so the last payout is dropped. Removing the first of payouts 100, 50 and 30 leaves two
      // rows with payouts 100 and 50.
      mEntriesAdapter.RemoveAt(viewHolder.AdapterPosition); // This removes the stack and leaves the payouts
      for( int i=0; i<p.Length-1; i++)
      {
        bool changed = false;
        Entry en = mEntriesAdapter.mEntries.GetEntries()[i];
        if (en.payout != p[i])
        {
          en.payout = p[i];
          mEntriesAdapter.mEntries.Set(i, en);
          changed = true;
        }
        if ( en.pos != (i+1) )
        {
          en.pos = i + 1;
          mEntriesAdapter.mEntries.Set(i, en);
          changed = true;
        }
        if (changed)
        {
          // The positions changed, so the Payouts and the Positions (N) also does, so update those.
          mEntriesAdapter.NotifyItemChanged(i + 1);
        }
      }
    }
    public override int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
    {
      // The header returns no directions, so it cannot be swiped.
      if (viewHolder is HeaderViewHolder)
      {
        Log.Info(TAG, "Swipe disabled for Header");
        return 0;
      }
      else
      {
        Log.Info(TAG, "Swipe enabled for std. Item.");
        return base.GetSwipeDirs(recyclerView, viewHolder);
      }
    }
  }
}
