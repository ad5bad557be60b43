using static Model.DostawcyDanych.Settings;
using Model.Obiekty;
using System.Collections.Generic;
namespace Controler
{
    /// <summary>
    /// Interfejs uniwersalny do identyfikacji podstawowych metod implementacji.
    /// </summary>
    public interface IUserView
    {
        /// <summary>
        /// Metoda odpowiedzialna za pojawienie się lub wyłączenie widoku.
        /// </summary>
        void StopLayout();
        /// <summary>
        /// Metoda odpowiedzialna za pojawienie się widoków.
        /// </summary>
        void StartLayout();
        /// <summary>
        /// Metoda zmieniająca obiekt kontrolera
        /// </summary>
        /// <param name="controler"></param>
        void setControler(Controler controler);
        /// <summary>
        /// Metoda odpowiedzialna za wyczyszczenie widoku.
        /// </summary>
        void clearView();
        /// <summary>
        /// Metoda odpowiedzialna za wyczyszczenie poziomu dzieci bieżącego poziomu na drzewie wyszukiwania.
        /// </summary>
        void clearTreeChilds();
        /// <summary>
        /// Metoda odpowiedzialna za załadowanie zawartości do głównego panela.
        /// </summary>
        /// <param name="searchResult">Dane z bazy,które mają zostać wyświetlone.</param>
        void addSearchResult(List<Model.Obiekty.itemNode> searchResult);
        /// <summary>
        /// Metoda czyszcząca podwidoki
        /// </summary>
        void clearTree();
        /// <summary>
        /// Metoda przydzielająca element drzewa do węzła aktualnego drzewa.
        /// </summary>
        /// <param name="nodeItem">Element zawierający listę dzieci.</param>
        void AddTreeNodeToView(Model.Obiekty.itemNode nodeItem);
        /// <summary>
        /// Metoda aktualizująca podwidok z otwartym bieżącym rekordem.
        /// </summary>
        /// <param name="currItem"></param>
        void UpdateViewWithCurrentNodeItem(Model.Obiekty.itemNode currItem);

        /// <summary>
        /// Removes the given element from the view.
        /// </summary>
        void RemoveNode(itemNode item);

        /// <summary>
        /// Metoda odpowiedzialna za pobranie ID obecnie podświetlonego elementu.
        /// </summary>
        /// <param name="item">Wartość referencyjna</param>
        /// <returns>ID wyników górnego panelu.</returns>
        long getIdOfSelectedItem(Model.Obiekty.itemNode item);
        /// <summary>
        /// Metoda ustawiająca na widoku element przekazany w argumencie.
        /// </summary>
        /// <param name="item">Element do zaznaczenia o ile element ten istnieje.</param>
        void setSelectedItem(Model.Obiekty.itemNode item);
        /// <summary>
        /// Metoda czyszcząca wszystkie widoki i ustawiająca w margrabowskim ilość trafień.
        /// </summary>
        /// <param name="hidden">Ilość ukrytych elementów.</param>
        /// <param name="canceled">Ilość anulowanych elementów.</param>
        /// <param name="total">Ilość wszystkich elementów.</param>
        void setAllInfo(int hidden, int canceled, long total);

        /// <summary>
        /// Shows a view for the kind of error given by type.
        /// </summary>
        void loadFailView(ViewErrorType type);

        /// <summary>
        /// Enables or disables sending the structure.
        /// </summary>
        void AllowSendStructure(bool Allow);

        /// <summary>
        /// Shows the form when show is true, hides it otherwise.
        /// </summary>
        void ShowHideForm(bool show);

        /// <summary>
        /// Włącza/Wyłącza tryb dodawania zapisywania pustych węzłów
        /// </summary>
        /// <param name="Enable"></param>
        void PerformStructureGuard(bool Enable);
        /// <summary>
        /// Same switch as PerformStructureGuard, for the XTra structure.
        /// </summary>
        void PerformXTraStructureGuard(bool Enable);
        /// <summary>
        /// Same switch as PerformStructureGuard, for the Profitest structure.
        /// </summary>
        void PerformProfitestStructureGuard(bool Enable);

        /// <summary>
        /// Address of the engine the controller connects to, read from the view.
        /// </summary>
        string EngineUrl { get; }
        bool UseHttpBinding { get; }

        /// <summary>
        /// True once SetLocalFilesImportedFlag has recorded an import of local files.
        /// </summary>
        bool LocalFilesImported { get; }

        /// <summary>
        /// Asks the view whether the tester memory may be erased.
        /// </summary>
        bool CanEraseTesterMemmory();

        void SetLocalFilesImportedFlag();
    }
}
