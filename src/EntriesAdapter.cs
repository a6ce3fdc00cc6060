/*
 * Binds the rows of Entries to a RecyclerView with one header row on top, so adapter position p
 * shows row p-1. Each item holder gets TextChanged handlers that write edited stacks and payouts
 * straight back into Entries. The inBind flag is set while binding so that text set by the code
 * itself is not taken as a user edit. A stack edit clears that row's equity to unknown, while a
 * payout edit keeps it.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

namespace PokerMateICM
{
  public class EntriesAdapter : RecyclerView.Adapter
  {
    static int TYPE_HEADER = 1;
    static int TYPE_ITEM = 2;
    static string TAG = "PokerMateICMAdapter";
    /// <summary>
    /// True only while OnBindViewHolder fills an item's fields. Setting an EditText's Text raises
    /// TextChanged, so without this flag binding would write the shown values back and reset the
    /// equity.
    /// </summary>
    bool inBind;

    public Entries mEntries;
    public void RemoveAt(int position)
    {
      mEntries.RemoveAt(position - 1); // in "item space" positions are +1 the mEntries positions
      NotifyItemRemoved(position);            
    }
    public EntriesAdapter(Entries entries)
      : base()
    {
      mEntries = entries;
      inBind = false;
    }
    public override int ItemCount
    {
      get
      {
        return mEntries.Count + 1; // One extra for the header
      }
    }
    
    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
      // Position 0 is the header, which has nothing to bind.
      if (position > 0)
      {
        inBind = true;

        EntryViewHolder vh = holder as EntryViewHolder;
        vh.N.Text = string.Format("{0}", mEntries.Get(position - 1).pos);
        vh.Stack.Text = string.Format("{0}", mEntries.Get(position - 1).stack);
        vh.Payout.Text = string.Format("{0}", mEntries.Get(position - 1).payout);
        double est = mEntries.Get(position - 1).estimated;
        // Negative equity means not yet calculated; otherwise it is shown in the current culture's
        // currency format.
        vh.Estimated.Text = est < 0 ? "N/A" : est.ToString("C");
        inBind = false;        
      }
    }
    public override int GetItemViewType(int position)
    {
      if (position == 0)
      {
        return TYPE_HEADER;
      }
      return TYPE_ITEM;
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
      if (viewType == TYPE_ITEM)
      {
        View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListItem, parent, false);
        EntryViewHolder evh = new EntryViewHolder(v);

        // Handlers are attached once per created holder, and holders are reused for other rows, so
        // the row is found from AdapterPosition at the time of the edit rather than captured here.
        evh.Stack.TextChanged += delegate
        {
          if (inBind)
          {
            return;
          }
          // Text that does not parse, including empty text, gives 0.
          int stack = Util.parseEntry(evh.Stack);
          Entry e = mEntries.Get(evh.AdapterPosition - 1);
          e.stack = stack;
          e.estimated = -1.0; // Reset Eq.calculation
          mEntries.Set(evh.AdapterPosition - 1, e);
          evh.Estimated.Text = "N/A";
          Log.Info(TAG, string.Format("Change Stack of {0} to ${1}", evh.AdapterPosition, e.stack));
          mEntries.LogDump();
        };
        evh.Payout.TextChanged += delegate
        {
          if (inBind)
          {
            return;
          }
          int payout = Util.parseEntry(evh.Payout);
          Entry e = mEntries.Get(evh.AdapterPosition - 1);
          e.payout = payout;
          mEntries.Set(evh.AdapterPosition - 1, e);
          Log.Info(TAG, string.Format("Change Payout of {0} to ${1}", evh.AdapterPosition, e.payout));
          mEntries.LogDump();
        };
        return evh;
      }
      else
      {
        if (viewType == TYPE_HEADER)
        {
          View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListHeader, parent, false);
          return new HeaderViewHolder(v);
        }
      }
      // Reached only for a view type other than the two returned by GetItemViewType.
      throw new NotImplementedException("there is no type that matches the type");
    }
  }
  public class EntryViewHolder : RecyclerView.ViewHolder
  {
    public TextView N { get; private set; }
    public EditText Payout { get; private set; }
    public EditText Stack { get; private set; }
    public TextView Estimated { get; private set; }
    public EntryViewHolder(View itemView)
      : base(itemView)
    {
      N = itemView.FindViewById<TextView>(Resource.Id.N);
      Payout = itemView.FindViewById<EditText>(Resource.Id.Payout);
      Stack = itemView.FindViewById<EditText>(Resource.Id.Stack);
      Estimated = itemView.FindViewById<TextView>(Resource.Id.Estimated);
    }

  }
  public class HeaderViewHolder : RecyclerView.ViewHolder
  {
    public HeaderViewHolder(View itemView)
      : base(itemView)
    {
    }
  }
}
