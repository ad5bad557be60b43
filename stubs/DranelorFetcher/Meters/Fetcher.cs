// Stand-in for the DranelorFetcher meter library: the search for connected meters. No meter is
// attached here, so a search ends with an empty list.
using System;
using System.Collections.Generic;
using System.Threading;

namespace DranelorFetcher.Meters
{
    public interface IFetcherMeterDetector
    {
        void FinalizeMeterSearch();
    }

    public class Fetcher : IDisposable
    {
        public static string PathToErrorLog { get; set; }

        private readonly IFetcherMeterDetector _detector;
        private int _search;

        public Fetcher(IFetcherMeterDetector detector)
        {
            _detector = detector;
        }

        public List<Meter> AvailableMeters { get; } = new List<Meter>();

        /// <summary>Ends on a worker thread, as a real search does, with no meter found.</summary>
        public void SearchMeters()
        {
            int search = Interlocked.Increment(ref _search);
            ThreadPool.QueueUserWorkItem(s => { if (search == _search) _detector.FinalizeMeterSearch(); });
        }

        public void AbortSearch()
        {
            Interlocked.Increment(ref _search);
        }

        public void Dispose() { }
    }
}
