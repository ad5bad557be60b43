/*
 * Copies tree nodes, with their tests and each test's values, from one data source into another.
 * beginImport first adds a customer-type marker node named "Import" plus the current short date
 * under the target customer. For each source node it then either reuses a target node that matches
 * by name and short name, or adds the node under the marker, and passes it to import. import
 * writes the tests and values to the target and relinks their ids. Afterwards the marker is
 * removed if nothing was added as new, and depending on the settings the source customer is
 * deleted too, along with the database file for a local provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Obiekty;
using Model.Pomocnicze;
using Model.DostawcyDanych;
using static Model.DostawcyDanych.Settings;

namespace Model.DostawcyDanych.ImportFromExisting
{
    //extracting node with data from source and place it on new source
    public class GMFImporter
    {

        private static void import(IDataSource customerFrom, IDataSource customerTo, itemNode node, long nodeParentId, bool addNew, Settings.ImportSettings settings)
        {
            // Tests are read before the optional deletion below, so the list in memory still holds
            // them when they are copied afterwards.
            List<Test> testsList = customerFrom.getTestForNode(node);
            if (settings == Settings.ImportSettings.deleteImportedNodes)
                customerFrom.deleteItemNode(node);
            // When addNew is false the node already exists in the target, so only its tests are
            // attached and its parent is left as it is.
            if (addNew)
            {
                node.updateValue(itemNode.TREEFILED.TRE_ParentID, nodeParentId, true);
                customerTo.addNewItemNode(node);
            }
            foreach (Test singleTest in testsList)
            {
                // Values are fetched from the source before the test's ids change, and null
                // entries are skipped.
                List<TestPrototype> testValues = customerFrom.getAsociatedTests(singleTest);
                singleTest.treID = node.getID;
                customerTo.addTest(singleTest);
               
                foreach (var value in testValues)
                {
                    if (value != null)
                    {
                        // The test ID is read only after addTest has run, so whatever ID the
                        // target holds after the add is what links each value to its test.
                        value.TESTID = singleTest.ID;
                        customerTo.addValue(value);
                    }
                }
               

            }

        }
        /// <summary>
        /// Returns the first list item whose Name and short name text both equal the node's, or
        /// null when the list is null or nothing matches.
        /// </summary>
        private static itemNode tryFindNode(List<itemNode> nodeList, itemNode node)
        {
          
            if (nodeList != null)
            {
                foreach (var item in nodeList)
                {
                    if (item.Name == node.Name && item.getValue(itemNode.TREEFILED.TRE_ShortName).ToString() == node.getValue(itemNode.TREEFILED.TRE_ShortName).ToString())
                        return item;
                }
            }
            return null;
        }

        public static void beginImport(IDataSource customerFrom, IDataSource customerTo, List<itemNode> fromList, Settings.ImportSettings settings,  ProgramData.DataProviderType provider, bool TryFindNode)
        {
            #region insert import marker

            // The same dictionary supplies the marker node's field values; the source customer id
            // is set only for a local provider.
            Dictionary<string, object> filter = new Dictionary<string, object>();
            if (provider == ProgramData.DataProviderType.Local)
                filter.Add(itemNode.TREEFILED.TRE_CUSTOMERID.ToString(), customerFrom.getCustomer().getID);

            filter.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Customer);
            // The short date string of the current culture is appended with no separator.
            filter.Add(itemNode.TREEFILED.TRE_Name.ToString(), "Import" + DateTime.Now.ToShortDateString());
            filter.Add(itemNode.TREEFILED.TRE_State.ToString(), (int)itemNode.State.Normal);
            filter.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), "Import");
            filter.Add(itemNode.TREEFILED.TRE_ParentID.ToString(), customerTo.getCustomer().getID);
            itemNode newNode = new itemNode(filter, customerTo);
            customerTo.addNewItemNode(newNode);

            #endregion
            // exst counts target nodes that were reused and notex counts nodes added under the
            // marker; only notex is read later.
            long exst = 0;
            long notex = 0;
            try
            {

            foreach (var node in fromList)
            {
                    if (TryFindNode)
                    {
                        // The search uses the short name (under the byID option), the name and the
                        // node's state; tryFindNode then demands an exact match of name and short
                        // name.
                        Dictionary<Model.Pomocnicze.SearchSettings.searchOption, object> list = new Dictionary<Model.Pomocnicze.SearchSettings.searchOption, object>();
                        list.Add(Model.Pomocnicze.SearchSettings.searchOption.byID, node.getValue(itemNode.TREEFILED.TRE_ShortName));
                        list.Add(Model.Pomocnicze.SearchSettings.searchOption.byName, node.Name);
                        List<int> itemStates = new List<int>();
                        itemStates.Add((int)node.itemState);
                        list.Add(Model.Pomocnicze.SearchSettings.searchOption.byState, itemStates);

                        SearchSettings search = new SearchSettings(list);
                        List<itemNode> possibleNode = customerTo.search(search);

                        itemNode serviceNode = tryFindNode(possibleNode, node);
                        if (serviceNode != null)
                        {
                            import(customerFrom, customerTo, serviceNode, serviceNode.getParentID, false, settings);//serviceNode.getParentID had to be here('coused import.parentId=supplier.id
                            exst++;
                           
                        }
                        else
                        {
                            notex++;
                            import(customerFrom, customerTo, node, newNode.getID, true, settings);
                           
                        }
                    }
                    else
                    {
                        notex++;
                        import(customerFrom, customerTo, node, newNode.getID, true, settings);
                    }
                }
                // If every node matched an existing target node, or fromList was empty, notex is 0
                // and the unused marker is deleted.
                if (notex == 0)
                    customerTo.deleteItemNode(newNode);
                if (settings == Settings.ImportSettings.deleteAll || settings == Settings.ImportSettings.deleteCustomer)
                {
                    try
                    {
                        // For a local source the customer is deleted inside a transaction, and the
                        // source is closed before its database file at the DBinfo path is deleted.
                        // Any exception in this block is swallowed.
                        if (provider == ProgramData.DataProviderType.Local)
                        {
                            customerFrom.OpenTransaction();
                            customerFrom.deleteItemNode(customerFrom.getCustomer());
                            customerFrom.CloseTransaction();
                            customerFrom.Close();
                            System.IO.File.Delete(customerFrom.DBinfo());
                        }
                        else
                        {
                            customerFrom.deleteItemNode(customerFrom.getCustomer());
                        }
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged and not rethrown, so steps already written to the
                // target stay in place.
                Logger.WriteError("GMF importer fails"+"\n"+ex.Message+"\n"+ex.Source);
            }
        }

      
    }

}
