/*
 * Reads and writes tree elements through a generated web service proxy, converting between the
 * service's Tree records and the program's itemNode objects. getNodeById fetches a Tree by id and
 * turns it into an itemNode with ParseWCFToItemNode. getCustomer reuses that for the id held in
 * _currentCustomerId, and getCustomerInfo formats that customer's names. addNewItemNode goes the
 * other way: ParseItemNode builds a Tree and the result is handed to the service. The connection
 * and transaction members do no work, and the one proxy created per instance is released by
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Model.Obiekty;
using static Model.ProgramData;
using Model.Pomocnicze;
using static Model.DostawcyDanych.Settings;
using Model.GMSTWCFService;

namespace Model.DostawcyDanych.EXTERNAL
{
    public partial class BRITELINWcfDataSource : IDataSource
    {
        /// <summary>
        /// Tree id that getCustomer reads; it starts at 1 and nothing in this class changes it.
        /// </summary>
        private int _currentCustomerId = 1;
        /// <summary>
        /// Proxy shared by every service call of this instance; Dispose releases it, so the
        /// instance should not be used after that.
        /// </summary>
        private Model.GMSTWCFService.Service service = new Model.GMSTWCFService.Service();


        /// <summary>
        /// Returns a fresh instance with its own proxy and the default customer id of 1, not a copy
        /// of this instance's state.
        /// </summary>
        public IDataSource clone()
        {
            return new BRITELINWcfDataSource();
        }

        public void Open()
        {

        }

        public void Close()
        {

        }

        public void Dispose()
        {
            service.Dispose();
        }

        public void OpenTransaction()
        {

        }

        public void CloseTransaction()
        {

        }

        public void RollBack()
        {

        }

        public void prepareStructure()
        {

        }

        /// <summary>
        /// Reports Open whatever the state of the service, matching Open and Close, which do
        /// nothing.
        /// </summary>
        public System.Data.ConnectionState ConnState
        {
            get { return ConnectionState.Open; }
        }

        public ProgramData.DataProviderType ProviderType
        {
            get { return ProgramData.DataProviderType.GMSTWCF; }
        }

        /// <summary>
        /// Builds a map from TREEFILED names to values and wraps it in an itemNode. A field with a
        /// Specified flag is copied only when that flag is true, so an unset Id or date leaves its
        /// key out instead of storing a default such as 0. A null Tree throws on the first flag
        /// check; getNodeById catches that.
        /// </summary>
        public static itemNode ParseWCFToItemNode(Tree Tree)
        {
            Dictionary<string, object> treeValues = new Dictionary<string, object>();

            if (Tree.AddDateSpecified)
                treeValues.Add(itemNode.TREEFILED.TRE_ADD_Date.ToString(), Tree.AddDate);

            if (Tree.AutoMailerSpecified)
                treeValues.Add(itemNode.TREEFILED.TRE_AUTOMAILER.ToString(), Tree.AutoMailer);

            if (Tree.CodeSpecified)
                treeValues.Add(itemNode.TREEFILED.TRE_CODE.ToString(), Tree.Code);

            if (Tree.FotoSpecified)
                treeValues.Add(itemNode.TREEFILED.TRE_FOTO.ToString(), Tree.Foto);

            if (Tree.IdSpecified)
                treeValues.Add(itemNode.TREEFILED.TREk_1_ID.ToString(), Tree.Id);

            if (Tree.IndexSpecified)
                treeValues.Add(itemNode.TREEFILED.TRE_Index.ToString(), Tree.Index);

            if (Tree.TypeSpecified)
                treeValues.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), Tree.Type);

            if (Tree.ParentIdSpecified)
                treeValues.Add(itemNode.TREEFILED.TRE_ParentID.ToString(), Tree.ParentId);

            if (Tree.StateSpecified)
                treeValues.Add(itemNode.TREEFILED.TRE_State.ToString(), Tree.State);

            if (Tree.Value17Specified)
                treeValues.Add(itemNode.TREEFILED.TRE_Value17.ToString(), Tree.Value17);

            if (Tree.Value16Specified)
                treeValues.Add(itemNode.TREEFILED.TRE_Value16.ToString(), Tree.Value16);

            // These reference fields have no Specified flag, so they are added unconditionally,
            // even when null.
            treeValues.Add(itemNode.TREEFILED.TRE_Name.ToString(), Tree.Name);
            treeValues.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), Tree.ShortName);
            treeValues.Add(itemNode.TREEFILED.TRE_Value1.ToString(), Tree.Value1);
            treeValues.Add(itemNode.TREEFILED.TRE_Value2.ToString(), Tree.Value2);
            treeValues.Add(itemNode.TREEFILED.TRE_Value3.ToString(), Tree.Value3);
            treeValues.Add(itemNode.TREEFILED.TRE_Value4.ToString(), Tree.Value4);
            treeValues.Add(itemNode.TREEFILED.TRE_Value5.ToString(), Tree.Value5);
            treeValues.Add(itemNode.TREEFILED.TRE_Value6.ToString(), Tree.Value6);
            treeValues.Add(itemNode.TREEFILED.TRE_Value7.ToString(), Tree.Value7);
            treeValues.Add(itemNode.TREEFILED.TRE_Value8.ToString(), Tree.Value8);
            treeValues.Add(itemNode.TREEFILED.TRE_Value9.ToString(), Tree.Value9);
            treeValues.Add(itemNode.TREEFILED.TRE_Value10.ToString(), Tree.Value10);
            treeValues.Add(itemNode.TREEFILED.TRE_Value11.ToString(), Tree.Value11);
            treeValues.Add(itemNode.TREEFILED.TRE_Value12.ToString(), Tree.Value12);
            treeValues.Add(itemNode.TREEFILED.TRE_Value13.ToString(), Tree.Value13);
            treeValues.Add(itemNode.TREEFILED.TRE_Value14.ToString(), Tree.Value14);
            treeValues.Add(itemNode.TREEFILED.TRE_Value15.ToString(), Tree.Value15);

            itemNode node = new itemNode(treeValues);

            return node;
        }

        /// <summary>
        /// The long id is narrowed to int for the service call, so an id above int.MaxValue wraps
        /// under default unchecked arithmetic. Any exception, including one from parsing a null
        /// result, is logged and becomes a null return.
        /// </summary>
        public itemNode getNodeById(long Tree_ID)
        {
            try
            {
                Tree result = service.GetTreeEl((int)Tree_ID, true);
                itemNode node = ParseWCFToItemNode(result);
                return node;
            }
            catch (Exception ex)
            {
                Logger.LogInfo("BRITELINWcfDataSource error, method getNodeById");
                Logger.WriteError(ex);
                return null;
            }
        }

        /// <summary>
        /// getNodeById already catches its own failures and returns null, so callers must expect a
        /// null node here either way.
        /// </summary>
        public itemNode getCustomer()
        {
            try
            {
                itemNode node = getNodeById(_currentCustomerId);
                return node;
            }
            catch (Exception ex)
            {
                Logger.LogInfo("BRITELINWcfDataSource error, method getCustomer");
                Logger.WriteError(ex);
                return null;
            }
        }

        /// <summary>
        /// Joins the customer's Name and ShortName; for example, Name "North" and ShortName "N"
        /// give "North | N", and an empty Name gives " | N". It expects getCustomer to return a
        /// node whose ShortName value is not null, because both are dereferenced without a check.
        /// </summary>
        public string getCustomerInfo()
        {
            itemNode node = getCustomer();

            StringBuilder builder = new StringBuilder();

            if (!string.IsNullOrEmpty(node.Name))
                builder.Append(node.Name);

            if (!string.IsNullOrEmpty(node.getValue(itemNode.TREEFILED.TRE_ShortName).ToString()))
                builder.Append(" | " + node.getValue(itemNode.TREEFILED.TRE_ShortName));

            return builder.ToString();
        }

        public void updateItemNode(itemNode item)
        {

        }

        /// <summary>
        /// Converts an itemNode back to a service Tree. Optional value-type fields are read with
        /// as-casts, so a missing or differently typed value leaves the Specified flag false. In
        /// that case the fields carry the placeholders false and -1, but they are not marked as
        /// set. Id, ParentId, State and Type are always marked as specified.
        /// </summary>
        private Tree ParseItemNode(itemNode Node)
        { 
            GMSTWCFService.Tree tree = new GMSTWCFService.Tree();

            object value;

            // An as-cast to DateTime? yields null for a missing value, which makes
            // AddDateSpecified false.
            tree.AddDate = Node.getValue(itemNode.TREEFILED.TRE_ADD_Date) as DateTime?;
            tree.AddDateSpecified = tree.AddDate.HasValue;

            bool? automailer = Node.getValue(itemNode.TREEFILED.TRE_AUTOMAILER) as bool?;
            tree.AutoMailer = automailer.HasValue ? automailer.Value : false;
            tree.AutoMailerSpecified = automailer.HasValue;

            int? code = Node.getValue(itemNode.TREEFILED.TRE_CODE) as int?;
            tree.CodeSpecified = code.HasValue;
            tree.Code = code.HasValue ? code.Value : -1;

            tree.IdSpecified = true;
            // Convert.ToInt32 throws if the id cannot be represented as an int; addNewItemNode
            // catches and logs that.
            tree.Id = Convert.ToInt32(Node.getID);

            tree.ParentIdSpecified = true;
            tree.ParentId = Convert.ToInt32(Node.getParentID);

            tree.Name = Node.Name;
            tree.ShortName = Node.ShortName;
            tree.State = (int)Node.itemState;
            tree.StateSpecified = true;
            tree.TypeSpecified = true;
            tree.Type = (int)Node.type;

            // An as-cast to string gives null for a missing or non-string value, so such a field
            // is sent as null rather than failing.
            tree.Value1 = Node.getValue(itemNode.TREEFILED.TRE_Value1) as string;
            tree.Value2 = Node.getValue(itemNode.TREEFILED.TRE_Value2) as string;
            tree.Value3 = Node.getValue(itemNode.TREEFILED.TRE_Value3) as string;
            tree.Value4 = Node.getValue(itemNode.TREEFILED.TRE_Value4) as string;
            tree.Value5 = Node.getValue(itemNode.TREEFILED.TRE_Value5) as string;
            tree.Value6 = Node.getValue(itemNode.TREEFILED.TRE_Value6) as string;
            tree.Value7 = Node.getValue(itemNode.TREEFILED.TRE_Value7) as string;
            tree.Value8 = Node.getValue(itemNode.TREEFILED.TRE_Value8) as string;
            tree.Value9 = Node.getValue(itemNode.TREEFILED.TRE_Value9) as string;
            tree.Value10 = Node.getValue(itemNode.TREEFILED.TRE_Value10) as string;
            tree.Value11 = Node.getValue(itemNode.TREEFILED.TRE_Value11) as string;
            tree.Value12 = Node.getValue(itemNode.TREEFILED.TRE_Value12) as string;
            tree.Value13 = Node.getValue(itemNode.TREEFILED.TRE_Value13) as string;
            tree.Value14 = Node.getValue(itemNode.TREEFILED.TRE_Value14) as string;
            tree.Value15 = Node.getValue(itemNode.TREEFILED.TRE_Value15) as string;

            // Value16 and Value17 must hold a DateTime or nothing. A non-null value is cast
            // directly, so any other type throws InvalidCastException, which addNewItemNode
            // catches.
            value = Node.getValue(itemNode.TREEFILED.TRE_Value16);
            if (value != null)
            {
                tree.Value16Specified = true;
                tree.Value16 = (DateTime)value;
            }

            value = Node.getValue(itemNode.TREEFILED.TRE_Value17);
            if (value != null)
            {
                tree.Value17Specified = true;
                tree.Value17 = (DateTime)value;
            }

            return tree;
        }

        /// <summary>
        /// The service's editID and editCode outputs are discarded. Conversion and call failures
        /// are only logged, so the caller gets no sign of whether the element was added.
        /// </summary>
        public void addNewItemNode(itemNode item)
        {
            try
            {
                bool editID, editCode;
                service.AddTreeEl(ParseItemNode(item), out editID, out editCode);
            }
            catch (Exception ex)
            {
                Logger.LogInfo("GMSTWCFService error,addNewItemNode");
                Logger.WriteError(ex);
            }
        }
    }
}
