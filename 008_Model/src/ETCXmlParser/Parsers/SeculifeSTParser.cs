/*
 * Parses SeculifeST data with the inherited SecutestS2N logic. After the base constructor runs, it
 * replaces _linker with one built from the SeculifeST section of the link table.
 */
using static Model.DostawcyDanych.Settings;
using ETCXmlParser.TestsStructure;

namespace ETCXmlParser.Parsers
{
    class SeculifeSTParser : SecutestS2NParser
    {
        public SeculifeSTParser() : base()
        {
            _linker = new FieldIdLinker(TesterModel.SeculifeST);
        }
    }
}
