using System;
using System.Collections.Generic;
using System.Linq;
using Model.Obiekty;
using System.Data;
using Model.Pomocnicze;
using static Model.DostawcyDanych.Settings;
using System.Drawing;

namespace Model.DostawcyDanych
{
    /// <summary>
    /// Access to a tree of customer nodes with their tests, photos and files. Mailer uses it both
    /// for a local database and for the web service.
    /// </summary>
    public interface IDataSource
    {
        /// <summary>
        /// Zwraca klon siebie część właściwości podrzędnych mogą nie zostać włączone do klonu
        /// Zaraca klona  który ma strukture zbliżonbą do oryginalnej
        /// </summary>
        IDataSource clone();

        void Open();

        /// <summary>
        /// Mailer calls Close and then Dispose, and only while ConnState reports Open.
        /// </summary>
        void Close();

        void Dispose();

        /// <summary>
        /// Pairs with CloseTransaction; RollBack is the other way to end it.
        /// </summary>
        void OpenTransaction();

        void CloseTransaction();

        void RollBack();

        void prepareStructure();

        ConnectionState ConnState { get; }
        ProgramData.DataProviderType ProviderType { get; }
        #region kto nie sprawdza user?
        /// <summary>
        /// Pobiera dane na temat node'a na podstawie jego ID
        /// </summary>
        /// <param name="Tree_ID">ID node'a którego poszukujemy</param>
        /// <returns>Pobrany node</returns>
        itemNode getNodeById(long Tree_ID);
        /// <summary>
        /// Zwraca customera bazy danych
        /// </summary>
        itemNode getCustomer();

        string getCustomerInfo();
        #endregion
        #region gui,czyba
        /// <summary>
        /// Aktualizuje dane
        /// </summary>
        /// <param name="item">Element który ma być aktualizowany</param>
        void updateItemNode(itemNode item);
        /// <summary>
        /// Dodaje nowe node'y do drzewa
        /// </summary>
        /// <param name="item">Node który ma zostaćdodany do drzewa</param>
        void addNewItemNode(itemNode item);
        /// <summary>
        /// Usuwa node oraz wszelkie powiązane z ninm elementy (testy)
        /// </summary>
        /// <param name="item">node który ma zostać usunięty</param>
        void deleteItemNode(itemNode item);
        /// <summary>
        /// Zmiana stanu itemNoda na inny
        /// </summary>
        /// <param name="item">node którego stan ma zostać zmieniony</param>
        /// <param name="newState">nowy stan</param>
        /// <remarks>
        /// funkcja niepotrzebie zmienia wartość w data store, służy to jako nakładka na funkcję UpdateItemNode
        /// </remarks>
        void changeItemNodeState(itemNode item, itemNode.State newState);

        /// <summary>
        /// Mailer treats null as no nodes for that customer.
        /// </summary>
        List<itemNode> getAllNodes();

        List<itemNode> getChildNodes(itemNode parent);

        List<itemNode> getChildNodes(itemNode parent, itemNode.NodeType type);


        void SaveCustomerSettings(itemNode customer, ProgramData.SettingKeys key, string value);
        string LoadCustomerSettings(itemNode customer, ProgramData.SettingKeys key);
        string DBinfo();
        #endregion
        #region PICTURE
        string GenerateNodePath(itemNode node);
        /// <summary>
        /// Dodaje zdjęcie dla węzła drzewka, wywołoanie metody zmienie aktualne wstawione zdjęcie dla węzła na to wstawione
        /// </summary>
        /// <param name="node">Węzeł dla którego dodawane ma być zdjęcie</param>
        /// <param name="PhotoPath">zdjęcie dla węzła</param>
        /// <returns> id dodanego obrazka w tabeli </returns>
        long AddPhoto(itemNode node, string PhotoPath);
        /// <summary>
        /// Usuwa zdjęcie węzła
        /// </summary>
        /// <param name="PhotoId">Zdjęcie markowane do usunięcia</param>
        void DeletePhoto(itemNode node, long PhotoId);
        /// <summary>
        /// Ustawia wskazane zdjęce jako domyślne dla węzła
        /// </summary>
        /// <param name="node">Węzeł dla którego zdjęcia mają być zmienione</param>
        /// <param name="PhotoId">Id zdjęcia które ma być ustawione jako domyślne dla węzła</param>
        void SetPhotoAsDefault(itemNode node, long PhotoId);
        Image GetImageForNode(Model.Obiekty.itemNode node, long PhotoId);
        /// <summary>
        /// Pobiera wszystkie zdjęcia dla wygezłą
        /// </summary>
        /// <param name="node">Węzeł dla którego  mają być pobrane zdjęcia</param>
        /// <returns>Wszystkie zdjęcia powiązane dla węzła</returns>
        Dictionary<long,Image> GetAllImagesForNode(itemNode node);
        /// <summary>
        /// Pobiera zdjęcie domyślne dla wybranego węzła
        /// </summary>
        /// <param name="node">Węzeł dla którego powinno być pobrone zdjęcie</param>
        /// <param name="id">Id pobranego zdjęcia</param>
        /// <returns>Zdjęcie domyślne dla wybranego węzła </returns>
        Image GetDefaultPhotoForNode(itemNode node, out long id);
        #endregion
        #region transactionSavePoints
         /// <summary>
         /// The parameterless overload returns a name; that name is what ReleaseSavePoint and
         /// RollBackToSavePoint take.
         /// </summary>
         void CreateSavePoint(string pointName);
         string CreateSavePoint();
         void ReleaseSavePoint(string pointName);
         void RollBackToSavePoint(string pointName);
        #endregion
        #region testy

         List<Test> getAllTests();
         List<Test>  getTestForNode(itemNode node);
         List<Test>  getTestForNode(itemNode node, DateTime from, DateTime to, TesterModel model);
         List<Test>  getTestForNode(itemNode node, DateTime from, DateTime to);
         Test  getLastTestForNode(itemNode node);
         void updateTest(Test test);
         void updateValue(TestPrototype test);
         Test getTestForValue(TestPrototype test);
         void prepareValueBinary();
         List<itemNode> search(Model.Pomocnicze.SearchSettings settings);
         /// <summary>
         /// Mailer skips a node whose returned date falls on the DateTime.MaxValue day. Any other
         /// value is the start of the test interval.
         /// </summary>
         DateTime getLastTestDate(itemNode node);
         void addTest(Test test);
         void deleteTest(long itemNodeID);
         void clearMailerFlag(itemNode node);
         void deleteTestT(long TESk_1_ID);
         void deleteTestValues(TestPrototype test);
         DateTime getTestDate(TestPrototype test);
         bool checkForMoreTests(TestPrototype test, out long TESk_1_ID);
         void addValueBinary(FileSettings fileInfo, long testID);
         void addValue(TestPrototype test);
         List<TestPrototype>  getAsociatedTests(Test test);
         byte[] blobFromDB(long id);
        #region OtherTest
        void AddOtherTest(Test test, OtherTest otherTest);
        void DeleteOtherTest(Test test, OtherTest otherTest);
        void UpdateOtherTest(OtherTest test);
        List<OtherTest> GetOtherTestForNode(itemNode node, Test test);
        #endregion
        #region MedicalResult
        void AddMedicalResults(Test test, Model.Obiekty.TestsStructure.DFPlus.MedicalTest result);
        List<Model.Obiekty.TestsStructure.DFPlus.MedicalTest> ReterviveMedicalResults(Test test);
        void DeleteMedicalResults(Test test);
        void DeleteMedicalResults(Model.Obiekty.TestsStructure.DFPlus.MedicalTest test);
        #endregion

        #endregion


         List<Test> SearchForTests(DateTime from, DateTime to, List<Evaluate> eval);
        #region Zarzadzanie załącznikami

         void AddFileToNode(itemNode node, FileSettings file);
         void UpdateFileName(FileSettings file);
         void DeleteFileFromNode(itemNode node, FileSettings file);
         List<FileSettings> GetNodeFiles(itemNode node);        
         byte[] GetBlobData(FileSettings file);
        #endregion

        List<TestPrototype> GetRCDValues(Int64 RcdNodeId);
        TestPrototype GetDCUValue(Int64 DCMeasuringPointId);
        List<TestPrototype> GetACValues(Int64 ACMeasuringPointId);
        TestPrototype GetPlugUValue(Int64 PlugId);
        List<TestPrototype> GetGroundingValues(Int64 GroundingId);
        
    }
}
