// Kept by hand with the values that aapt gives these resources.
namespace PokerMateICM
{
  public partial class Resource
  {
    public partial class Id
    {
      public const int N = 2130968576;
      public const int Payout = 2130968577;
      public const int Stack = 2130968578;
      public const int Estimated = 2130968579;
      public const int recyclerview = 2130968580;
    }
    public partial class Layout
    {
      public const int ListHeader = 2130903040;
      public const int ListItem = 2130903041;
      public const int Main = 2130903042;
    }
  }
}
