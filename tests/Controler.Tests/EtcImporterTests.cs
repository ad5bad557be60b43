using System;
using System.IO;
using System.Linq;
using DranelorFetcher.Structures.Base;
using Xunit;

namespace Controler.Tests
{
    public class EtcImporterTests
    {
        static string Sample(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        [Fact]
        public void EpInstromFileBecomesCustomerTree()
        {
            var nodes = new EtcImporter(new Controler()).Parse(Sample("sample_epinstrom.xml"));

            // The customer lacking its E-Mail attribute is skipped with everything under it.
            var customer = Assert.Single(nodes);
            Assert.Equal(MemoryStructure.NodeType.Customer, customer.NodeType);
            Assert.Equal("Test Customer", customer.NodeParameters[MemoryStructure.NodeParameter.Name]);
            Assert.Equal("office@example.test", customer.NodeParameters[MemoryStructure.NodeParameter.Email]);

            // PROJECT adds no level; cabinet, equipment and the unknown LAMP hang under the customer.
            Assert.Equal(new[] { MemoryStructure.NodeType.CircuitBreaker, MemoryStructure.NodeType.ElectricalEquipment, MemoryStructure.NodeType.ElectricalEquipment },
                customer.ChildNodes.Select(n => n.NodeType).ToArray());
            Assert.Equal("LAMP", customer.ChildNodes[2].NodeParameters[MemoryStructure.NodeParameter.EquipmentName]);

            var cabinet = customer.ChildNodes[0];
            Assert.Equal(new[] { MemoryStructure.NodeType.RCD, MemoryStructure.NodeType.Circuit },
                cabinet.ChildNodes.Select(n => n.NodeType).ToArray());
            Assert.Equal("16", cabinet.ChildNodes[1].NodeParameters[MemoryStructure.NodeParameter.CircuitNominalCurrent]);
        }
    }
}
