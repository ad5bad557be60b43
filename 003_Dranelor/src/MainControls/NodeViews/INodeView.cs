using Model.Obiekty;
using System;

namespace Dranelor.MainControls.NodeViews
{
    public interface INodeView
    {
        /// <summary>
        /// Update view with node
        /// </summary>
        void updateView(itemNode node);
        /// <summary>
        /// Writes the values edited in the view back into the node it shows.
        /// </summary>
        void updateNode();

        //zwalnianie pamięci
        void FreeResource();
        void DeleteNode();

        /// <summary>
        /// Read the type of node
        /// </summary>
        itemNode.NodeType getViewType();

        void loadLang();

        /// <summary>
        /// Empties the view's fields without changing the node.
        /// </summary>
        void clearView();

        event EventHandler nodeUpdated;
        event EventHandler nodeDeleted;

        /// <summary>
        /// Do the values in view completed and have right type
        /// </summary>
        bool IsNodeValuesValid();

    }
}
