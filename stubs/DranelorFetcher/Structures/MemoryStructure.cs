// Stand-in for the DranelorFetcher meter library: the memory structure a meter's stored tree is read into.
using System.Collections.Generic;

namespace DranelorFetcher.Structures.Base
{
    public class MemoryStructure
    {
        public List<MemoryNode> MemoryNodes { get; } = new List<MemoryNode>();

        public enum NodeType
        {
            Root, Customer, Folder, Building, Group, Factory, Site, Boule, Test, Measurement,
            Holider, HolderGroup, Card, CardContent, Equipment, ElectricalEquipment, Circuit, CircuitBreaker, RCD,
            DeviceProtocol, MeasurementHardware, MinimalConfiguration, ModificationEntry, Parameter, Reference, TestSequence
        }

        public enum NodeParameter
        {
            Id, Name, NodeType, MeterType, ImportDate, Hash, Address, Zip, City, Phone, Email,
            Department, CostCenter, PurchaseCost, ComponentManufacture, MetricalCustomer, ProtectionClass,
            CircuitHash, CircuitName, CircuitNominalCurrent, CircuitCharacteristic, CircuitCrossection,
            CircuitNumberOfConduction, CircuitTypeOfConduction,
            EquipmentHash, EquipmentName, EquipmentType, EquipmentNumberOfConduction, EquipmentTypeOfConduction, EquipmentCrossection,
            CircuitBreakerHash, CircuitBreakerName,
            RcdHash, RcdText, RcdNominalCurrent, RcdNominalFaultCurrent, RcdType, RcdCharacteristic,
            Evaluation, MeasurementDate, Measurer, TestDevice, TestSpecification, DisplayText
        }

        public enum ResultIdentificator
        {
            VisualInspectionResults, VisualInspectionComment,
            KFACTOR_TEST_ABSOLUTE_ERROR, CTRATIO_TEST_PHASE_ERROR, PULSE_TEST_CHANNEL_K3, PULSE_TEST_CHANNEL_K4,
            PHASE_ERROR_ELEMENT_1, PHASE_ERROR_ELEMENT_2, LED_TEST_CONSTANT_ACTIVE, DISPLAY_TEST_LCD_A, DISPLAY_TEST_LCD_B
        }

        public enum TestType
        {
            MinMaxAndAverage, KfactorCalculation, CtRatio, Pulse, PhaseAngleError, Test_LED, Test_LCD
        }

        /// <summary>Same numbers as Model's Settings.Evaluate (FAIL -1, SKIP 0, PASS 1, OTHER 2).</summary>
        public enum Evaluate
        {
            Fail = -1, Skip = 0, Pass = 1, Other = 2
        }
    }
}
