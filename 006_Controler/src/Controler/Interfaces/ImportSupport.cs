using static Model.DostawcyDanych.Settings;

namespace Controler.Interfaces
{
    /// <summary>
    /// Tester model given to tests imported from a configurable meter (frmConfigurableSequencesMeter,
    /// which works with a SeculifeSR meter).
    /// </summary>
    public static class ImportSupport
    {
        public static TesterModel Model { get; set; } = TesterModel.SeculifeSR;
    }
}
