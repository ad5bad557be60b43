/*
 * Turns a tester's XML measurement node into test objects, each paired with its list of
 * measurement prototypes. The parser from ETCXmlParser is chosen by the tester model fixed at
 * construction. BetterParser maps each new, empty Test to a prototype list: for SecutestS4 there
 * is one entry per child node, and for other models one entry for the whole node. Parse delegates
 * to ParseMeasurementNode and turns any exception into null. Results that are null or empty are
 * left out of the dictionary.
 */
using System;
using System.Collections.Generic;
using ETCXmlParser;
using System.Xml;
using ETCXmlParser.Parsers;
using Model.Pomocnicze;

namespace Model.DostawcyDanych.Parsers
{
    public class GMParser
    {
        Settings.TesterModel _testerModel;
        public GMParser(Settings.TesterModel testerModel)
        {
            _testerModel = testerModel;
        }

        public Dictionary<Obiekty.Test, List<Obiekty.TestPrototype>> BetterParser(XmlNode node)
        {

            Dictionary<Obiekty.Test, List<Obiekty.TestPrototype>> dicTest = new Dictionary<Obiekty.Test, List<Obiekty.TestPrototype>>();
            // For models other than SecutestS4, the given node as a whole forms one test.
            if (_testerModel != Settings.TesterModel.SecutestS4)
            {
                List<Obiekty.TestPrototype> singleTest = Parse(node);
                if (singleTest != null)
                {
                    if (singleTest.Count > 0)
                    {
                        // The Test is created empty; only the prototype list carries parsed data.
                        Obiekty.Test test = new Obiekty.Test();

                        dicTest.Add(test, singleTest);
                    }
                }
                
            }
            else
            {
                if (_testerModel != Settings.TesterModel.Unknown && _testerModel != Settings.TesterModel.FileOnly)
                {
                    // For SecutestS4, each child element is parsed as a separate test.
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        List<Obiekty.TestPrototype> singleTest = Parse(child);
                        if (singleTest != null)
                        {
                            if (singleTest.Count > 0)
                            {
                                Obiekty.Test test = new Obiekty.Test();
                                dicTest.Add(test, singleTest);

                            }
                        }

                    }
                }
                
            }
           
            return dicTest;
        }

        /// <summary>
        /// Copies the prototypes into a fresh list. For a model with no parser,
        /// ParseMeasurementNode returns null, the foreach throws, and the catch returns null, so
        /// the caller skips that node.
        /// </summary>
        public List<Obiekty.TestPrototype> Parse(XmlNode node)
        {
            try
            {
                XmlNode root = node;
                List<Obiekty.TestPrototype> ret = new List<Obiekty.TestPrototype>();
                List<Obiekty.TestPrototype> testPrototypes = ParseMeasurementNode(node);
                foreach (Obiekty.TestPrototype proto in testPrototypes)
                {
                    ret.Add(proto);
                }

                return ret;
            }
            catch (Exception ex)
            {
                return null;
            }
            
        }

        List<Obiekty.TestPrototype> ParseMeasurementNode(XmlNode measurementNode)
        {
           
            // SecutestS2, SecutestS3 and SecutestPSI share one parser; Unknown, FileOnly and any
            // other model reach the default and yield null.
            switch(_testerModel)
            {
                case Settings.TesterModel.Profitest:
                    {
                        ProfitestParser parser = new ProfitestParser();
                        return parser.ParseMeasurementNode(measurementNode);
                    }
                case Settings.TesterModel.SecutestS4:
                    {
                        SecutestS4Parser parser = new SecutestS4Parser();
                        return parser.ParseMeasurementNode(measurementNode);
                    }
                case Settings.TesterModel.SecutestS2:
                case Settings.TesterModel.SecutestS3:
                case Settings.TesterModel.SecutestPSI:
                    {
                        SecutestS2NParser parser = new SecutestS2NParser();
                        return parser.ParseMeasurementNode(measurementNode);
                    }
                case Settings.TesterModel.SeculifeST:
                    {
                        SeculifeSTParser parser = new SeculifeSTParser();
                        return parser.ParseMeasurementNode(measurementNode);
                    }
                
                default:
                    return null;

            }
        }



    }
}
