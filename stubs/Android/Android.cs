// Stand-in for Mono.Android and the Android Support Library v7, which cannot run off a device:
// only the members PokerMateICM and its start call, doing their work in plain .NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Java.Interop
{
  [AttributeUsage(AttributeTargets.Method)]
  public class ExportAttribute : Attribute
  {
  }
}

namespace Java.Util
{
  // Imported by MainActivity, which uses nothing from it.
  class Unused
  {
  }
}

namespace Android.Runtime
{
  // Imported by MainActivity, which uses nothing from it.
  class Unused
  {
  }
}

namespace Android.Util
{
  public static class Log
  {
    // Logcat's place is standard error.
    public static void Info(string tag, string msg)
    {
      Console.Error.WriteLine("I/{0}: {1}", tag, msg);
    }
  }
}

namespace Android.OS
{
  public class Bundle
  {
    Dictionary<string, object> values = new Dictionary<string, object>();

    public void PutIntArray(string key, int[] value)
    {
      values[key] = value;
    }
    public void PutDoubleArray(string key, double[] value)
    {
      values[key] = value;
    }
    public int[] GetIntArray(string key)
    {
      return values.GetValueOrDefault(key) as int[];
    }
    public double[] GetDoubleArray(string key)
    {
      return values.GetValueOrDefault(key) as double[];
    }
  }
}

namespace Android.Content
{
  public class Context
  {
  }
}

namespace Android.App
{
  [AttributeUsage(AttributeTargets.Class)]
  public class ActivityAttribute : Attribute
  {
    public string Label { get; set; }
    public bool MainLauncher { get; set; }
    public string Icon { get; set; }
  }

  public class Activity : Context
  {
    View content;

    /// <summary>
    /// Title only stores the string here, while on Android setting it also changes the title shown
    /// for the activity.
    /// </summary>
    public string Title { get; set; }

    // The host's calls: start the activity, and save its state before it is destroyed.
    public void PerformCreate(Bundle savedInstanceState)
    {
      OnCreate(savedInstanceState);
    }
    public Bundle PerformSaveInstanceState()
    {
      Bundle outState = new Bundle();
      OnSaveInstanceState(outState);
      return outState;
    }
    protected virtual void OnCreate(Bundle savedInstanceState)
    {
    }
    /// <summary>
    /// The base method saves nothing in this stub, while Android's default also saves the state of
    /// views that have ids, such as typed text.
    /// </summary>
    protected virtual void OnSaveInstanceState(Bundle outState)
    {
    }
    public void SetContentView(int layoutResID)
    {
      content = LayoutInflater.From(this).Inflate(layoutResID, null, false);
    }
    public T FindViewById<T>(int id) where T : View
    {
      return content.FindViewById<T>(id);
    }
  }
}

namespace Android.Support.V7.App
{
  public class AppCompatActivity : Android.App.Activity
  {
  }
}

namespace Android.Text
{
  public class TextChangedEventArgs : EventArgs
  {
  }
}

namespace Android.Views
{
  public class View
  {
    internal string onClick;

    public View(Context context)
    {
      Context = context;
    }
    public Context Context { get; private set; }
    public int Id { get; set; }
    public ViewGroup Parent { get; internal set; }

    public T FindViewById<T>(int id) where T : View
    {
      return (T)Find(id);
    }
    internal virtual View Find(int id)
    {
      return Id == id ? this : null;
    }
    // A tap: android:onClick names a public method of the activity that takes the view.
    public bool PerformClick()
    {
      if (onClick == null)
      {
        return false;
      }
      Context.GetType().GetMethod(onClick).Invoke(Context, new object[] { this });
      return true;
    }
  }

  public class ViewGroup : View
  {
    List<View> children = new List<View>();

    public ViewGroup(Context context) : base(context)
    {
    }
    public int ChildCount
    {
      get { return children.Count; }
    }
    public View GetChildAt(int index)
    {
      return children[index];
    }
    /// <summary>
    /// A child that already has a parent is accepted here, while Android throws for it.
    /// </summary>
    public void AddView(View child)
    {
      children.Add(child);
      child.Parent = this;
    }
    internal override View Find(int id)
    {
      return base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
    }
  }

  public class LayoutInflater
  {
    static XNamespace android = "http://schemas.android.com/apk/res/android";
    Context context;

    public static LayoutInflater From(Context context)
    {
      return new LayoutInflater { context = context };
    }
    // Reads Resources/layout/<name>.axml beside the program, <name> being the Resource.Layout
    // constant of the app (the context's namespace) whose value is resource.
    public View Inflate(int resource, ViewGroup root, bool attachToRoot)
    {
      Type r = context.GetType().Assembly.GetType(context.GetType().Namespace + ".Resource");
      string name = r.GetNestedType("Layout").GetFields().First(f => (int)f.GetValue(null) == resource).Name;
      View v = Build(XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".axml")), r.GetNestedType("Id"));
      // With attachToRoot true and a null root this stub throws, while Android skips attaching and
      // returns the view.
      if (attachToRoot)
      {
        root.AddView(v);
      }
      return v;
    }
    View Build(XElement e, Type ids)
    {
      string kind = e.Name.LocalName;
      // A Button is a TextView that is clicked; any other element is a layout holding its children.
      View v = kind == "EditText" ? new Android.Widget.EditText(context)
        : kind == "TextView" || kind == "Button" ? new Android.Widget.TextView(context)
        : kind.EndsWith("RecyclerView") ? new Android.Support.V7.Widget.RecyclerView(context)
        : new ViewGroup(context);
      string id = (string)e.Attribute(android + "id");
      if (id != null)
      {
        v.Id = (int)ids.GetField(id.Split('/')[1]).GetValue(null);
      }
      if (v is Android.Widget.TextView t)
      {
        t.Text = (string)e.Attribute(android + "text") ?? "";
      }
      v.onClick = (string)e.Attribute(android + "onClick");
      foreach (XElement c in e.Elements())
      {
        ((ViewGroup)v).AddView(Build(c, ids));
      }
      return v;
    }
  }
}

namespace Android.Widget
{
  public class TextView : View
  {
    string text = "";

    public TextView(Context context) : base(context)
    {
    }
    // As on Android, every assignment raises TextChanged, typed or not.
    public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
    public string Text
    {
      get { return text; }
      set
      {
        text = value;
        TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs());
      }
    }
  }

  public class EditText : TextView
  {
    public EditText(Context context) : base(context)
    {
    }
  }
}

namespace Android.Support.V7.Widget
{
  // Shows every adapter position at once: one holder each, in adapter order, never recycled.
  public class RecyclerView : ViewGroup
  {
    List<ViewHolder> holders = new List<ViewHolder>();
    Adapter adapter;
    ItemAnimator animator = new ItemAnimator();
    internal Helper.ItemTouchHelper touchHelper;

    public RecyclerView(Context context) : base(context)
    {
    }
    /// <summary>
    /// The layout manager is ignored here, while on Android a RecyclerView without one shows no
    /// rows.
    /// </summary>
    public void SetLayoutManager(LayoutManager layout)
    {
    }
    public ItemAnimator GetItemAnimator()
    {
      return animator;
    }
    public Adapter GetAdapter()
    {
      return adapter;
    }
    public void SetAdapter(Adapter a)
    {
      adapter = a;
      a.view = this;
      holders.Clear();
      for (int i = 0; i < a.ItemCount; i++)
      {
        Insert(i);
      }
    }
    public ViewHolder FindViewHolderForAdapterPosition(int position)
    {
      return position >= 0 && position < holders.Count ? holders[position] : null;
    }
    // The user's swipe of the row at position, left or right, as ItemTouchHelper sees it.
    public void Swipe(int position, int direction)
    {
      touchHelper?.Swiped(this, holders[position], direction);
    }
    void Insert(int position)
    {
      ViewHolder h = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(position));
      h.owner = this;
      holders.Insert(position, h);
      adapter.OnBindViewHolder(h, position);
    }

    public abstract class Adapter
    {
      internal RecyclerView view;

      public abstract int ItemCount { get; }
      public virtual int GetItemViewType(int position)
      {
        return 0;
      }
      public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
      public abstract void OnBindViewHolder(ViewHolder holder, int position);
      /// <summary>
      /// Inserted and changed rows are bound at once in this stub, while Android binds them on its
      /// next layout pass.
      /// </summary>
      public void NotifyItemInserted(int position)
      {
        view?.Insert(position);
      }
      public void NotifyItemRemoved(int position)
      {
        view?.holders.RemoveAt(position);
      }
      public void NotifyItemChanged(int position)
      {
        if (view != null)
        {
          OnBindViewHolder(view.holders[position], position);
        }
      }
    }

    public abstract class ViewHolder
    {
      internal RecyclerView owner;

      public ViewHolder(View itemView)
      {
        ItemView = itemView;
      }
      public View ItemView { get; private set; }
      // -1 once the holder's row is removed, as Android's NO_POSITION.
      public int AdapterPosition
      {
        get { return owner == null ? -1 : owner.holders.IndexOf(this); }
      }
    }

    public class ItemAnimator
    {
      public long ChangeDuration { get; set; }
    }

    public abstract class LayoutManager
    {
    }
  }

  public class LinearLayoutManager : RecyclerView.LayoutManager
  {
    public LinearLayoutManager(Context context)
    {
    }
  }
}

namespace Android.Support.V7.Widget.Helper
{
  public class ItemTouchHelper
  {
    public const int Up = 1, Down = 2, Left = 4, Right = 8;
    SimpleCallback callback;

    public ItemTouchHelper(SimpleCallback callback)
    {
      this.callback = callback;
    }
    public void AttachToRecyclerView(RecyclerView recyclerView)
    {
      recyclerView.touchHelper = this;
    }
    // A swipe counts only in a direction that the callback allows for that holder.
    internal void Swiped(RecyclerView recyclerView, RecyclerView.ViewHolder holder, int direction)
    {
      if ((callback.GetSwipeDirs(recyclerView, holder) & direction) != 0)
      {
        callback.OnSwiped(holder, direction);
      }
    }

    public abstract class SimpleCallback
    {
      int swipeDirs;

      /// <summary>
      /// dragDirs is ignored here and OnMove is never called, while Android uses dragDirs to let
      /// rows be dragged.
      /// </summary>
      public SimpleCallback(int dragDirs, int swipeDirs)
      {
        this.swipeDirs = swipeDirs;
      }
      public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
      public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
      public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
      {
        return swipeDirs;
      }
    }
  }
}
