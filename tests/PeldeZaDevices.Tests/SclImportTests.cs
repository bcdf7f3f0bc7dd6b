using System.IO;
using System.Linq;
using Bradalia.Common.Iec61850.Cid;
using Es.Devices.Common.Protocols.Iec61850.Import;
using PeldeZa.Encs.Common;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class SclImportTests
    {
        private const string Scl =
            "<SCL xmlns=\"http://www.iec.ch/61850/2003/SCL\">" +
            "<Communication><SubNetwork name=\"S1\"><ConnectedAP iedName=\"IED1\" apName=\"AP1\">" +
            "<Address><P type=\"IP\">10.0.0.5</P><P type=\"OSI-TSEL\">0001</P></Address>" +
            "<GSE ldInst=\"LD0\" cbName=\"gcb1\"><Address><P type=\"MAC-Address\">01-0C-CD-01-00-01</P>" +
            "<P type=\"APPID\">3001</P><P type=\"VLAN-PRIORITY\">4</P></Address></GSE>" +
            "</ConnectedAP></SubNetwork></Communication>" +
            "<IED name=\"IED1\"><AccessPoint name=\"AP1\"><Server><Authentication/><LDevice inst=\"LD0\">" +
            "<LN0 lnClass=\"LLN0\" inst=\"\" lnType=\"LLN0_T\">" +
            "<DataSet name=\"ds1\"><FCDA ldInst=\"LD0\" prefix=\"\" lnClass=\"GGIO\" lnInst=\"1\" doName=\"Ind1\" daName=\"stVal\" fc=\"ST\"/>" +
            "<FCDA ldInst=\"LD0\" prefix=\"\" lnClass=\"GGIO\" lnInst=\"1\" doName=\"Ind1\" daName=\"q\" fc=\"ST\"/></DataSet>" +
            "<GSEControl name=\"gcb1\" datSet=\"ds1\" confRev=\"2\" appID=\"IED1LD0/gcb1\"/>" +
            "</LN0><LN lnClass=\"GGIO\" inst=\"1\" lnType=\"GGIO_T\" prefix=\"\"/>" +
            "</LDevice></Server></AccessPoint></IED>" +
            "<DataTypeTemplates><LNodeType id=\"LLN0_T\" lnClass=\"LLN0\"/>" +
            "<LNodeType id=\"GGIO_T\" lnClass=\"GGIO\"><DO name=\"Ind1\" type=\"SPS_T\"/></LNodeType>" +
            "<DOType id=\"SPS_T\" cdc=\"SPS\"><DA name=\"stVal\" fc=\"ST\" bType=\"BOOLEAN\"/><DA name=\"q\" fc=\"ST\" bType=\"Quality\"/></DOType>" +
            "</DataTypeTemplates></SCL>";

        // Importing a CID file for a GOOSE subscription gives each GOOSE control block with
        // its network address and the values of its data set.
        [Fact]
        public void Cid_import_gives_the_goose_blocks_with_address_and_data_set()
        {
            var gooses = new Enip2MCidImporter().LoadGooses(new StringReader(Scl)).ToList();

            var goose = Assert.Single(gooses);
            Assert.Equal("IED1", goose.IedName);
            Assert.Equal("gcb1", goose.Name);
            Assert.Equal("IED1LD0/gcb1", goose.Identifier);
            Assert.Equal("LLN0$ds1", goose.DatasetPath);
            Assert.Equal(2u, goose.ConfRev);
            Assert.Equal("01-0C-CD-01-00-01", goose.MacAddress);
            Assert.Equal(0x3001, goose.AppId);
            Assert.Equal(4, goose.VlanPriority);
            Assert.Equal(new[] { "stVal", "q" }, goose.DataUnits.Select(u => u.DataAttributeName));
            Assert.All(goose.DataUnits, u => Assert.Equal("SPS", u.DataObjectTypeCdc));
        }

        // A logical device with only LLN0 (no other logical nodes) whose data set names
        // LLN0's own data gives the same data units.
        [Fact]
        public void Cid_import_of_a_device_with_only_lln0_gives_its_data_set()
        {
            var scl = Scl.Replace("<LN lnClass=\"GGIO\" inst=\"1\" lnType=\"GGIO_T\" prefix=\"\"/>", "")
                .Replace("prefix=\"\" lnClass=\"GGIO\" lnInst=\"1\"", "lnClass=\"LLN0\"")
                .Replace("<LNodeType id=\"LLN0_T\" lnClass=\"LLN0\"/>", "<LNodeType id=\"LLN0_T\" lnClass=\"LLN0\"><DO name=\"Ind1\" type=\"SPS_T\"/></LNodeType>");

            var goose = Assert.Single(new Enip2MCidImporter().LoadGooses(new StringReader(scl)).ToList());

            Assert.Equal(new[] { "stVal", "q" }, goose.DataUnits.Select(u => u.DataAttributeName));
            Assert.All(goose.DataUnits, u => Assert.Equal("SPS", u.DataObjectTypeCdc));
        }

        // In the mapping step of the GOOSE wizard, "set new parameters" on a data object
        // that already holds the last free input keeps it bound to that input.
        [Fact]
        public void Mapping_new_parameter_with_no_free_input_keeps_the_bound_one()
        {
            var importer = new Iec61850FileImporter(Iec61850FileImporterType.goose);
            importer.ListDI.Add(new Iec61850InputParameterProxy { Type = Iec61850InputParameterProxyTypeEnum.UnUse, Name = "ТС 01" });
            var group = new FcdaGroup { DataObjectName = "Ind1" };
            var mapping = new Iec61850MappingParameter(importer, Iec61850MappingParameterTypeEnum.DI, group);
            importer.ObjectsDI.Add(mapping);

            mapping.SetSelectedParameterNew();
            var input = mapping.SelectedParameter;
            mapping.SetSelectedParameterNew();

            Assert.Equal(Iec61850InputParameterProxyTypeEnum.Set, input.Type);
            Assert.Same(input, mapping.SelectedParameter);
            Assert.Same(group, input.DataObject);
        }
    }
}
