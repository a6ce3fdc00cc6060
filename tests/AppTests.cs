/*
 * Drives MainActivity through its views, as the console start does: each test types into
 * EditTexts, clicks buttons found by their label and swipes rows, then checks the texts on screen
 * and the adapter's Entries. Adapter position 0 holds the header, so table row r is at position r
 * and at Entries index r - 1. A rotation is played by saving the activity's state and starting a
 * new activity from that bundle.
 */
using System.Linq;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using Xunit;

namespace PokerMateICM.Tests
{
  // Each job as the start runs it: MainActivity created by the host, driven through its views.
  public class AppTests
  {
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts on a fresh activity and the
    /// default table.
    /// </summary>
    MainActivity activity = Start(null);

    static MainActivity Start(Bundle state)
    {
      MainActivity a = new MainActivity();
      a.PerformCreate(state);
      return a;
    }
    RecyclerView List
    {
      get { return activity.FindViewById<RecyclerView>(Resource.Id.recyclerview); }
    }
    Entries Model
    {
      get { return ((EntriesAdapter)List.GetAdapter()).mEntries; }
    }
    T Field<T>(int row, int id) where T : View
    {
      return List.FindViewHolderForAdapterPosition(row).ItemView.FindViewById<T>(id);
    }
    // The screen below the header: N, Payout, Stack and Equity of each row.
    string[] Rows()
    {
      // Starting at 1 skips the header: a list of 5 positions gives 4 rows.
      return Enumerable.Range(1, List.GetAdapter().ItemCount - 1)
        .Select(r => string.Join(" ", new[] { Resource.Id.N, Resource.Id.Payout, Resource.Id.Stack, Resource.Id.Estimated }.Select(id => Field<TextView>(r, id).Text)))
        .ToArray();
    }
    void Click(string text)
    {
      ViewGroup root = List.Parent;
      Enumerable.Range(0, root.ChildCount).Select(root.GetChildAt).OfType<TextView>().First(t => t.Text == text).PerformClick();
    }

    [Fact]
    public void OpensOnTheDefaultTable()
    {
      Assert.IsType<HeaderViewHolder>(List.FindViewHolderForAdapterPosition(0));
      Assert.Equal(new[] { "1 100 1000 N/A", "2 50 1000 N/A", "3 30 1000 N/A", "4 0 1000 N/A" }, Rows());
    }

    [Fact]
    public void PlusAddsARow()
    {
      Click("+");
      Assert.Equal("5 0 1000 N/A", Rows()[4]);
    }

    [Fact]
    public void TypedStackSetsTheStackAndResetsTheEstimate()
    {
      Click("Calculate");
      Field<EditText>(2, Resource.Id.Stack).Text = "2500";
      Assert.Equal(2500, Model.Get(1).stack);
      Assert.Equal(-1.0, Model.Get(1).estimated);
      Assert.Equal("2 50 2500 N/A", Rows()[1]);
      Field<EditText>(3, Resource.Id.Stack).Text = "x";
      Assert.Equal(0, Model.Get(2).stack);
      Assert.Equal(1000, Model.Get(0).stack);
    }

    [Fact]
    public void TypedPayoutKeepsTheEstimate()
    {
      Click("Calculate");
      Field<EditText>(4, Resource.Id.Payout).Text = "10";
      Assert.Equal(10, Model.Get(3).payout);
      // Four stacks of 1000 share 100 + 50 + 30 + 0 = 180 equally, 45 each, and typing a payout
      // leaves that estimate as it was.
      Assert.Equal(45, Model.Get(3).estimated, 9);
    }

    [Fact]
    public void SwipeRemovesTheRowAndKeepsPayoutsWithPlaces()
    {
      Field<EditText>(2, Resource.Id.Stack).Text = "2000";
      Field<EditText>(3, Resource.Id.Stack).Text = "3000";
      List.Swipe(2, ItemTouchHelper.Right);
      List.Swipe(0, ItemTouchHelper.Left);
      // Position 2, the 2000 stack, goes and the 3000 stack moves up, while payouts 100, 50 and 30
      // stay with places 1 to 3; the swipe on the header changes nothing.
      Assert.Equal(new[] { "1 100 1000 N/A", "2 50 3000 N/A", "3 30 1000 N/A" }, Rows());
    }

    [Fact]
    public void RotationKeepsRowsAndEstimates()
    {
      Field<EditText>(2, Resource.Id.Stack).Text = "3000";
      Click("Calculate");
      string[] before = Rows();
      activity = Start(activity.PerformSaveInstanceState());
      Assert.Equal(before, Rows());
    }

    [Fact]
    public void CalculateSortsStacksAndShowsEquities()
    {
      Field<EditText>(2, Resource.Id.Stack).Text = "3000";
      Field<EditText>(4, Resource.Id.Stack).Text = "";
      Click("Calculate");
      string C(double x) => x.ToString("C");
      // The empty stack counts as 0 and finishes last, taking place 4's 0; the other three share
      // 180 as 78, 51 and 51, and the 3000 stack is sorted to the top.
      Assert.Equal(new[] { "1 100 3000 " + C(78), "2 50 1000 " + C(51), "3 30 1000 " + C(51), "4 0 0 " + C(0) }, Rows());
      Field<EditText>(4, Resource.Id.Stack).Text = "1000";
      Click("Calculate");
      Assert.Equal(new[] { C(69.5), C(36.83), C(36.83), C(36.83) }, Rows().Select(r => r.Split(' ')[3]));
    }
  }
}
