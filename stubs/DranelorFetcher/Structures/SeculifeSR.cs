// Stand-in for the DranelorFetcher meter library: option lists of the Seculife SR tester.
namespace DranelorFetcher.Structures.SecuLife_SR
{
    public class SeculifeSR
    {
        /// <summary>One choice offered for a test field (no member of it is read by the program).</summary>
        public class OptionItem { }
    }
}
