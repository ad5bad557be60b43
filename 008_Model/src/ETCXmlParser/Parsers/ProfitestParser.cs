/*
 * Turns the children of one Profitest series node into test result objects. Each MEASUREMENT child
 * is mapped through the Profitest field linker to a test type. It is then given its tester, date
 * and verdict and filled with the parameters and results whose field names that type declares.
 * Each REPORT child becomes a separate visual inspection that carries only the basic information.
 * Children with other names are ignored, and measurements whose type has no result class are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;
using Model;

namespace ETCXmlParser.Parsers
{
	class ProfitestParser : ParserBase
	{
		private FieldIdLinker _linker;

		public ProfitestParser()
		{
			_linker = new FieldIdLinker(TesterModel.Profitest);
		}

		public List<TestPrototype> ParseMeasurementNode( XmlNode seriesNode )
		{
			List<TestPrototype> results = new List<TestPrototype>();
			foreach ( XmlNode node in seriesNode.ChildNodes )
			{
				switch ( node.Name )
				{
					case "MEASUREMENT":
					{
						string measurementName = node.Attributes[ "type" ].Value;
						// Hyphens become underscores before the linker lookup, so a type "R-PE" is
						// looked up as "R_PE".
						measurementName = measurementName.Replace( '-', '_' );

						TestType testType = _linker.GetMeasurementType( measurementName );

						TestPrototype singleMeasurement = CreateTestPrototype( testType );
						if ( singleMeasurement != null )
						{
							ParseMeasurement( node, singleMeasurement );
							results.Add( singleMeasurement );
						}
						break;
					}
					case "REPORT":
					{
						TestType visualInspectionTestType = TestType.VisualInspection;
						TestPrototype visualInspection = CreateTestPrototype( visualInspectionTestType );
						if ( visualInspection != null )
						{
							ParseBasicInformation( node, visualInspection );
							results.Add( visualInspection );
						}
						break;
					}
				}
			}
			return results;
		}

		private void ParseMeasurement( XmlNode measurementNode, TestPrototype testValue )
		{
			ParseBasicInformation( measurementNode, testValue );
			List<string> resultFields = RetrieveTableFields( testValue.TestType );

			foreach ( XmlNode node in measurementNode.ChildNodes )
			{
				// An exception on one child, such as a missing attribute, abandons only that
				// child; whatever was already added for it stays.
				try
				{
					switch ( node.Name )
					{
						case "PARAMETER":
						{
							string fieldId = _linker.GetTableField( testValue.TestType, node.Attributes[ "selectionlistid" ].Value );
							// Ids that the linker maps to a field the test type does not declare
							// are dropped.
							if ( !resultFields.Contains( fieldId ) )
								break;
							string paramValue = node.Attributes[ "value" ].Value;
							testValue.Results.Add( fieldId, paramValue );
							break;
						}
						case "RESULT":
						{
							string fieldId = _linker.GetTableField( testValue.TestType, node.Attributes[ "resultid" ].Value );
							if ( !resultFields.Contains( fieldId ) )
								break;

							string resultValue = node.Attributes[ "value" ].Value;
							string resultUnit = node.Attributes[ "unit" ].Value;

							// Limits are stored beside the value as fieldId_Max and fieldId_Min,
							// formatted with the result's unit. An empty limit attribute adds no
							// key.
							testValue.Results.Add( fieldId, FormatResult( resultValue, resultUnit ) );

							string limitValue = node.Attributes[ "upperlimit" ].Value;
							if ( !String.IsNullOrEmpty( limitValue ) )
								testValue.Results.Add( fieldId + "_Max", FormatResult( limitValue, resultUnit ) );

							limitValue = node.Attributes[ "lowerlimit" ].Value;
							if ( !String.IsNullOrEmpty( limitValue ) )
								testValue.Results.Add( fieldId + "_Min", FormatResult( limitValue, resultUnit ) );
							break;
						}
					}
				}
				catch ( Exception )
				{
					continue;
				}
			}
		}

		private void ParseBasicInformation( XmlNode measurementNode, TestPrototype testValue )
		{
			string tester = measurementNode.Attributes[ "tester" ].Value;
			DateTime testDate;
			// The date is parsed with the current culture; when parsing fails, TryParse leaves
			// DateTime.MinValue.
			DateTime.TryParse( measurementNode.Attributes[ "testdate" ].Value, out testDate );
			Evaluate evaluation;
			bool result = false;
			string passedResult = measurementNode.Attributes[ "passed" ].Value;
			// Verdict mapping: an empty "passed" means SKIP, "true" or "false" (any case) means
			// PASS or FAIL, and any other text means OTHER.
			if ( String.IsNullOrEmpty( passedResult ) )
				evaluation = Evaluate.SKIP;
			else
			{
				if ( Boolean.TryParse( passedResult, out result ) )
				{
					if ( result == true )
						evaluation = Evaluate.PASS;
					else
						evaluation = Evaluate.FAIL;
				}
				else
				{
					evaluation = Evaluate.OTHER;
				}
			}

			testValue.Evaluation = evaluation;
			testValue.TestDate = testDate;
			testValue.Tester = tester;
		}
	}
}
