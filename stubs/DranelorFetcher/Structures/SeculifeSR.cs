// Stand-in for the DranelorFetcher meter library: option lists of the Seculife SR tester.
namespace DranelorFetcher.Structures.SecuLife_SR
{
    public class SeculifeSR
    {
        public class OptionItem
        {
            public string Text { get; set; }
            public string Value { get; set; }
            public override string ToString() { return Text; }
        }
    }
}
