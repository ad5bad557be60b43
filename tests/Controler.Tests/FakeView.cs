using System.Collections.Generic;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;

namespace Controler.Tests
{
    /// <summary>The main window as the controller sees it, keeping what it was told.</summary>
    public class FakeView : IUserView
    {
        public string EngineUrl { get; set; }
        public bool UseHttpBinding { get; set; }
        public bool LocalFilesImported { get; set; }

        public ViewErrorType? FailView;
        public readonly List<itemNode> TreeNodes = new List<itemNode>();
        public readonly List<string> Guards = new List<string>();
        public bool Cleared;

        public void StopLayout() { }
        public void StartLayout() { }
        public void setControler(Controler controler) { }
        public void clearView() { Cleared = true; }
        public void clearTreeChilds() { }
        public void addSearchResult(List<itemNode> searchResult) { }
        public void clearTree() { }
        public void AddTreeNodeToView(itemNode nodeItem) { TreeNodes.Add(nodeItem); }
        public void UpdateViewWithCurrentNodeItem(itemNode currItem) { }
        public void RemoveNode(itemNode item) { }
        public long getIdOfSelectedItem(itemNode item) { return item.getID; }
        public void setSelectedItem(itemNode item) { }
        public void setAllInfo(int hidden, int canceled, long total) { }
        public void loadFailView(ViewErrorType type) { FailView = type; }
        public void AllowSendStructure(bool Allow) { }
        public void ShowHideForm(bool show) { }
        public void PerformStructureGuard(bool Enable) { Guards.Add("Structure " + Enable); }
        public void PerformXTraStructureGuard(bool Enable) { Guards.Add("XTra " + Enable); }
        public void PerformProfitestStructureGuard(bool Enable) { Guards.Add("Profitest " + Enable); }
        public bool CanEraseTesterMemmory() { return false; }
        public void SetLocalFilesImportedFlag() { LocalFilesImported = true; }
    }
}
