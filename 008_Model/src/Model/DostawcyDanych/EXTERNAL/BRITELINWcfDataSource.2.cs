using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Model.Obiekty;
using Model.Pomocnicze;
using static Model.DostawcyDanych.Settings;

namespace Model.DostawcyDanych.EXTERNAL
{
    // The GMST WCF service behind this class is not part of this product and
    // DataProviderType.GMSTWCF is never chosen, so nothing calls these members: they are the
    // interface members the class never had, and they answer NotSupportedException.
    public partial class BRITELINWcfDataSource
    {
        public void deleteItemNode(itemNode item) { throw new NotSupportedException(); }
        public void changeItemNodeState(itemNode item, itemNode.State newState) { throw new NotSupportedException(); }
        public List<itemNode> getAllNodes() { throw new NotSupportedException(); }
        public List<itemNode> getChildNodes(itemNode parent) { throw new NotSupportedException(); }
        public List<itemNode> getChildNodes(itemNode parent, itemNode.NodeType type) { throw new NotSupportedException(); }
        public void SaveCustomerSettings(itemNode customer, ProgramData.SettingKeys key, string value) { throw new NotSupportedException(); }
        public string LoadCustomerSettings(itemNode customer, ProgramData.SettingKeys key) { throw new NotSupportedException(); }
        public string DBinfo() { throw new NotSupportedException(); }
        public string GenerateNodePath(itemNode node) { throw new NotSupportedException(); }
        public long AddPhoto(itemNode node, string PhotoPath) { throw new NotSupportedException(); }
        public void DeletePhoto(itemNode node, long PhotoId) { throw new NotSupportedException(); }
        public void SetPhotoAsDefault(itemNode node, long PhotoId) { throw new NotSupportedException(); }
        public Image GetImageForNode(Model.Obiekty.itemNode node, long PhotoId) { throw new NotSupportedException(); }
        public Dictionary<long,Image> GetAllImagesForNode(itemNode node) { throw new NotSupportedException(); }
        public Image GetDefaultPhotoForNode(itemNode node, out long id) { throw new NotSupportedException(); }
        public void CreateSavePoint(string pointName) { throw new NotSupportedException(); }
        public string CreateSavePoint() { throw new NotSupportedException(); }
        public void ReleaseSavePoint(string pointName) { throw new NotSupportedException(); }
        public void RollBackToSavePoint(string pointName) { throw new NotSupportedException(); }
        public List<Test> getAllTests() { throw new NotSupportedException(); }
        public List<Test> getTestForNode(itemNode node) { throw new NotSupportedException(); }
        public List<Test> getTestForNode(itemNode node, DateTime from, DateTime to, TesterModel model) { throw new NotSupportedException(); }
        public List<Test> getTestForNode(itemNode node, DateTime from, DateTime to) { throw new NotSupportedException(); }
        public Test getLastTestForNode(itemNode node) { throw new NotSupportedException(); }
        public void updateTest(Test test) { throw new NotSupportedException(); }
        public void updateValue(TestPrototype test) { throw new NotSupportedException(); }
        public Test getTestForValue(TestPrototype test) { throw new NotSupportedException(); }
        public void prepareValueBinary() { throw new NotSupportedException(); }
        public List<itemNode> search(Model.Pomocnicze.SearchSettings settings) { throw new NotSupportedException(); }
        public DateTime getLastTestDate(itemNode node) { throw new NotSupportedException(); }
        public void addTest(Test test) { throw new NotSupportedException(); }
        public void deleteTest(long itemNodeID) { throw new NotSupportedException(); }
        public void clearMailerFlag(itemNode node) { throw new NotSupportedException(); }
        public void deleteTestT(long TESk_1_ID) { throw new NotSupportedException(); }
        public void deleteTestValues(TestPrototype test) { throw new NotSupportedException(); }
        public DateTime getTestDate(TestPrototype test) { throw new NotSupportedException(); }
        public bool checkForMoreTests(TestPrototype test, out long TESk_1_ID) { throw new NotSupportedException(); }
        public void addValueBinary(FileSettings fileInfo, long testID) { throw new NotSupportedException(); }
        public void addValue(TestPrototype test) { throw new NotSupportedException(); }
        public List<TestPrototype> getAsociatedTests(Test test) { throw new NotSupportedException(); }
        public byte[] blobFromDB(long id) { throw new NotSupportedException(); }
        public void AddOtherTest(Test test, OtherTest otherTest) { throw new NotSupportedException(); }
        public void DeleteOtherTest(Test test, OtherTest otherTest) { throw new NotSupportedException(); }
        public void UpdateOtherTest(OtherTest test) { throw new NotSupportedException(); }
        public List<OtherTest> GetOtherTestForNode(itemNode node, Test test) { throw new NotSupportedException(); }
        public void AddMedicalResults(Test test, Model.Obiekty.TestsStructure.DFPlus.MedicalTest result) { throw new NotSupportedException(); }
        public List<Model.Obiekty.TestsStructure.DFPlus.MedicalTest> ReterviveMedicalResults(Test test) { throw new NotSupportedException(); }
        public void DeleteMedicalResults(Test test) { throw new NotSupportedException(); }
        public void DeleteMedicalResults(Model.Obiekty.TestsStructure.DFPlus.MedicalTest test) { throw new NotSupportedException(); }
        public List<Test> SearchForTests(DateTime from, DateTime to, List<Evaluate> eval) { throw new NotSupportedException(); }
        public void AddFileToNode(itemNode node, FileSettings file) { throw new NotSupportedException(); }
        public void UpdateFileName(FileSettings file) { throw new NotSupportedException(); }
        public void DeleteFileFromNode(itemNode node, FileSettings file) { throw new NotSupportedException(); }
        public List<FileSettings> GetNodeFiles(itemNode node) { throw new NotSupportedException(); }
        public byte[] GetBlobData(FileSettings file) { throw new NotSupportedException(); }
        public List<TestPrototype> GetRCDValues(Int64 RcdNodeId) { throw new NotSupportedException(); }
        public TestPrototype GetDCUValue(Int64 DCMeasuringPointId) { throw new NotSupportedException(); }
        public List<TestPrototype> GetACValues(Int64 ACMeasuringPointId) { throw new NotSupportedException(); }
        public TestPrototype GetPlugUValue(Int64 PlugId) { throw new NotSupportedException(); }
        public List<TestPrototype> GetGroundingValues(Int64 GroundingId) { throw new NotSupportedException(); }
    }
}
