/*
 * Callbacks a meter view implements for search results, reading progress, completion counts and
 * communication errors.
 */
using DranelorFetcher.Meters;

namespace Controler
{
    public interface IMeterView
    {
        void SearchDone();
        void ClearList();
        void UpdateMeterList(Meter meter);
        void MeterReadingDone(int importedCustomers);
        void UpdateProgressBar(int value);
        void ComunicationError();
    }
}
