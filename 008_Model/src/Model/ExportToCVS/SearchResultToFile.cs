/*
 * Builds a semicolon-separated text report of a search: a dated header row, two rows naming the
 * filters used and their values, a spacer row, a row with the number of found items, and one row
 * per item. ToCVS lays out the rows and asks SrchSettToString for the two filter rows. The row for
 * each item comes from ValueBinaryToCVS.getNodeRepresentation. The shared empty_fileds string pads
 * short rows with a fixed run of separators, and separator_count derives the padding target from
 * it.
 */
using System;
using System.Text;
using System.Linq;
using Model.Obiekty;
using System.Collections.Generic;
using Model.Pomocnicze;

namespace Model.ExportToCVS
{
    /// <summary>
    /// Zwraca wynik zazszukiwania w postaci stringa popernego pod wzgledem CVS.
    /// </summary>
    public class SearchResultToFile
    {

        /// <summary>
        /// Ten separators. They are appended to short rows and counted by separator_count, so
        /// changing this string also changes how the filter-name row is padded.
        /// </summary>
        private static string empty_fileds = ";;;;;;;;;;";

        private static int separator_count
        {
            get
            {
                // Counts the separators by splitting: ten semicolons give eleven parts, so the
                // result is 10.
                return empty_fileds.Split(';').Length-1;
            }
        }

        /// <summary>
        /// Returns two rows joined by a newline. The first holds the filter names, each translated
        /// through lang with the enum name as fallback. The second holds each filter's value in the
        /// same order. The second row opens with one empty cell because ToCVS puts a label cell
        /// before the first row, so the values line up under their names.
        /// </summary>
        private static string SrchSettToString(SearchSettings settings,MyLang lang)
        {
            int settSep = settings.filtersCount;
            int requestSep = SearchResultToFile.separator_count;
            
            string toReturn = string.Empty;

            foreach (var item in settings.UsedFilters)
            {
                toReturn += lang.ReadString("SearchResultToFile", item.ToString(), item.ToString()) + ";";
            }

            // Pads the names row. With filtersCount three and ten required separators, the loop
            // adds seven more, giving ten in all. When filtersCount is nine or more, nothing is
            // added.
            if (settSep+1 < requestSep)
            {
                for (int i = settSep ; i < requestSep; i++)toReturn +=";";
            }

            toReturn += Environment.NewLine + ";";


            foreach (var item in settings.UsedFilters)
            {
                switch (item)
                {
                    case SearchSettings.searchOption.byTestDate:
                    case SearchSettings.searchOption.byAddDate:
                        // Date filters are read as a two-element array holding from and to. They
                        // are written as one cell, "from - to", in the current culture's short
                        // date format.
                        System.DateTime[] tmp = (System.DateTime[])settings.getValue(item);
                        toReturn += tmp[0].ToShortDateString() + " - " + tmp[1].ToShortDateString() + ";";
                        break;
                    case SearchSettings.searchOption.byContactPersons:
                        List<Model.Obiekty.ContactPerson> cpTmp = (List<Model.Obiekty.ContactPerson>)settings.getValue(item);
                        // Several addresses share one cell, each followed by " | ". With a single
                        // address, no bar is written.
                        foreach (Model.Obiekty.ContactPerson cp in cpTmp)
                        {
                            toReturn += cp.eMail;
                            if (cpTmp.Count > 1) toReturn += " | ";
                        }
                        // Drops only the last bar character, which LastIndexOf finds in the text
                        // just appended. The spaces around it stay.
                        if (cpTmp.Count > 1) toReturn = toReturn.Remove(toReturn.LastIndexOf("|"), 1);
                        toReturn += ";";

                        break;
                    case SearchSettings.searchOption.byName:
                    case SearchSettings.searchOption.bySn:
                    case SearchSettings.searchOption.byID:
                    case SearchSettings.searchOption.byPhrase:
                        toReturn += settings.getTextValue(item) + ";";
                        break;
                    case SearchSettings.searchOption.byState:
                        // States are stored as ints and cast to itemNode.State to get the name
                        // used both as translation key and as fallback. Several states are joined
                        // the same way as contact addresses.
                        List<int> statesTmp = (List<int>)settings.getValue(item);
                        foreach (int state in statesTmp)
                        {
                            toReturn += lang.ReadString("nodeState", ((itemNode.State)state).ToString(), ((itemNode.State)state).ToString());
                            if (statesTmp.Count > 1) toReturn += " | ";
                        }
                        if (statesTmp.Count > 1) toReturn = toReturn.Remove(toReturn.LastIndexOf("|"), 1);
                        toReturn += ";";
                        break;
                    // Filter kinds not listed above add nothing to the values row.
                    default:
                        break;
                }
            }

            return toReturn;
        }
        /// <summary>
        /// Konwertuje listę znalezionych obiektów wraz z użytymi filtrami do postaci CVS-a.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="path"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static string ToCVS(List<itemNode> list, string path, SearchSettings settings, MyLang lang)
        {
            // Any exception while building the report is logged and becomes an empty string. A
            // null return instead means UsedFilters was null, so callers can tell the two cases
            // apart.
            try
            {
                // Create StringBuilder
                System.Text.StringBuilder builded = new System.Text.StringBuilder();


                // The header row ends with the ten padding separators. The date uses the current
                // culture's short format.
                builded.Append(lang.ReadString("SearchResultToFile", "srchDate", "Search date:") + System.DateTime.Now.ToShortDateString() + SearchResultToFile.empty_fileds + Environment.NewLine);

                // Checked after the header has been appended, so returning null here discards that
                // partial text.
                if (settings.UsedFilters == null) return null;

                // The label takes the first cell and the filter names fill the cells after it.
                builded.Append(lang.ReadString("SearchResultToFile", "usedFilters", "Used filters:") + ";" + SearchResultToFile.SrchSettToString(settings,lang) + Environment.NewLine);

                builded.Append(SearchResultToFile.empty_fileds + Environment.NewLine);
                // The item count sits in the second cell, followed by eight separators.
                builded.Append(lang.ReadString("SearchResultToFile", "searchVals", "Found") + ";" + list.Count + ";;;;;;;;" + Environment.NewLine);

                foreach (var node in list)
                {
                    // Each found node becomes one row, with two empty cells appended after its
                    // representation.
                    builded.Append(ValueBinaryToCVS.getNodeRepresentation(node, lang) + ";;" + Environment.NewLine);
                }

                return builded.ToString();
            }
            catch (Exception e)
            {
                Logger.LogInfo("Cannot parse SearchResults.\n"+e.Message+"\n"+e.Source);
                return string.Empty;
            }
        }
    }
}
