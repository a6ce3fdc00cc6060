// The start: plays Android's part for PokerMateICM on the console. Commands, one a line:
// add, calc, stack ROW TEXT, payout ROW TEXT, swipe ROW, rotate. The screen follows each.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using PokerMateICM;

/// <summary>
/// Lists v and every TextView below it, EditTexts included, depth first in child order; buttons and
/// row fields are found through it.
/// </summary>
static class Program
{
  static IEnumerable<TextView> Texts(View v)
  {
    if (v is TextView t)
    {
      return new[] { t };
    }
    ViewGroup g = v as ViewGroup;
    return Enumerable.Range(0, g.ChildCount).SelectMany(i => Texts(g.GetChildAt(i)));
  }

  static void Main()
  {
    MainActivity activity = new MainActivity();
    activity.PerformCreate(null);
    // Starting from "" matches no command, so the first pass only prints the opening screen;
    // ReadLine's null at end of input ends the loop.
    string line = "";
    while (line != null)
    {
      RecyclerView list = activity.FindViewById<RecyclerView>(Resource.Id.recyclerview);
      // A limit of 3 keeps spaces in TEXT: "payout 2 1 000" gives row 2 and text "1 000"; ROW is
      // an adapter position, and position 0 is the header.
      string[] w = line.Split(' ', 3);
      int row = w.Length > 1 ? int.Parse(w[1]) : 0;
      string text = w.Length > 2 ? w[2] : "";
      switch (w[0])
      {
        case "add":
        case "calc":
          Texts(list.Parent).First(t => t.Text == (w[0] == "add" ? "+" : "Calculate")).PerformClick();
          break;
        case "stack":
        case "payout":
          int id = w[0] == "stack" ? Resource.Id.Stack : Resource.Id.Payout;
          // Setting Text raises TextChanged just as typing does, so the app reacts as it would to
          // typed input.
          list.FindViewHolderForAdapterPosition(row).ItemView.FindViewById<EditText>(id).Text = text;
          break;
        case "swipe":
          list.Swipe(row, ItemTouchHelper.Left);
          break;
        case "rotate":
          Bundle state = activity.PerformSaveInstanceState();
          // The new activity is built from the saved bundle; list is fetched again because the old
          // one belongs to the discarded activity.
          activity = new MainActivity();
          activity.PerformCreate(state);
          list = activity.FindViewById<RecyclerView>(Resource.Id.recyclerview);
          break;
      }
      Console.WriteLine("> " + line);
      for (int i = 0; i < list.GetAdapter().ItemCount; i++)
      {
        Console.WriteLine(string.Concat(Texts(list.FindViewHolderForAdapterPosition(i).ItemView).Select(t => t.Text.PadRight(10))));
      }
      line = Console.ReadLine();
    }
  }
}
