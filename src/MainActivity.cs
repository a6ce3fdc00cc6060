/*
 * Hosts the editable list of rows, keeps it across activity recreation and computes equities.
 * OnCreate builds Entries either with default rows or from the arrays saved by
 * OnSaveInstanceState, then wraps it in the adapter and attaches the swipe handler. The exported
 * click methods add a row or recompute every row's equity, and Util turns edited text into an
 * integer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Text;
using Android.Runtime;
using Android.Widget;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;

using Android.Util;
using Java.Interop;
using Java.Util;

namespace PokerMateICM
{
  [Activity(Label = "PokerMateICM", MainLauncher = true, Icon = "@drawable/icon")]
  public class MainActivity : Android.Support.V7.App.AppCompatActivity
  {
    static string TAG = "PokerMateICM";
    Entries mEntries;
    EntriesAdapter mEntriesAdapter;

    LinearLayoutManager mLayoutManager;
    RecyclerView      mRecyclerView;

    [Export]
    public void Calculate(View e)
    {
      // Stacks and payouts are each sorted in descending order, independently of each other, and
      // the sorted stacks are then written back in row order while each row keeps its payout. For
      // stacks 1000, 3000 and 2000, the rows end up with 3000, 2000 and 1000, and row i gets the
      // equity ICM.getEquity returns for the i-th largest stack.
      Entry[] byStack= mEntries.GetEntries().OrderByDescending(x => x.stack).ToArray();
      double[] p = byStack.Select(x => Convert.ToDouble(x.payout)).OrderByDescending(x => x).ToArray();
      double[] s = byStack.Select(x => Convert.ToDouble(x.stack)).ToArray();
      // p, s and byStack all have one element per entry, so i is both an index into the sorted
      // arrays and a row of mEntries.
      for (int i = 0; i < p.Length; i++)
      {
        double eq = ICM.ICM.getEquity(p, s, i);
        Entry en = mEntries.Get(i);
        // Only rows whose stack or equity differs are updated and redrawn, and the adapter
        // position is i + 1 because of the header.
        if( (en.stack != byStack[i].stack) || (en.estimated != eq))
        {
          en.stack = byStack[i].stack;
          en.estimated = eq;
          mEntries.Set(i, en);
          mEntriesAdapter.NotifyItemChanged(i + 1);  // The estimates of all stacks has changed since we sorted it by stack size 
        }
        Log.Info(TAG, string.Format("Equity: ${0}, Pos={1}, Stack:${2}", eq, i, byStack[i].stack));
      }
    }

    [Export]
    public void ClickedFAB(View e)
    {
      mEntries.Add(0, 1000);
      // After Add, Count equals the new row's index plus one, which is its adapter position behind
      // the header.
      mEntriesAdapter.NotifyItemInserted(mEntries.Count);
    }

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);
      Title = "Pokermate ICM";

      SetContentView(Resource.Layout.Main);

      mLayoutManager = new LinearLayoutManager(this);
      mRecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerview);
      mRecyclerView.SetLayoutManager(mLayoutManager);

      if (bundle == null)
      {
        Log.Info(TAG, "Bundle = null");
        mEntries = new Entries();
      }
      else
      {
        int[] payouts = bundle.GetIntArray("payouts");
        int[] stacks  = bundle.GetIntArray("stacks");
        double[] estimates = bundle.GetDoubleArray("estimates");
        mEntries = new Entries(payouts, stacks, estimates);
      }
      mEntriesAdapter = new EntriesAdapter(mEntries);
      mRecyclerView.SetAdapter(mEntriesAdapter);

      mRecyclerView.GetItemAnimator().ChangeDuration = 2000;
      ItemTouchHelper.SimpleCallback swipeHelper = new SwipeHelper(mEntriesAdapter);
      ItemTouchHelper helper = new ItemTouchHelper(swipeHelper);
      helper.AttachToRecyclerView(mRecyclerView);
    }
    protected override void OnSaveInstanceState(Bundle outState)
    {
      List<Entry> el = mEntries.GetEntries();
      int[] stacks = el.Select(x => x.stack).ToArray(); 
      int[] payouts = el.Select(x => x.payout).ToArray();
      double[] estimates = el.Select(x => x.estimated).ToArray();
      
      // These keys must match the ones read in OnCreate; positions are not saved and are rebuilt
      // as 1..n on restore.
      outState.PutIntArray("stacks", stacks);
      outState.PutIntArray("payouts", payouts);
      outState.PutDoubleArray("estimates", estimates);
      base.OnSaveInstanceState(outState);
    }
    public void OnDragStateChanged(int state)
    {
    }
  }
  public class Util {
    public static int parseEntry(EditText editText)
    {
      int d;
      int.TryParse(editText.Text, out d);
      return d;
    }
  }
}
