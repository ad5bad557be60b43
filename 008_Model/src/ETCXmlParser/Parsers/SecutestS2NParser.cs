/*
 * Turns the children of one Secutest S2 series node into test result objects. MEASUREMENT children
 * are mapped to test types through the SecutestS2 field linker and filled from their RESULT
 * children. A measurement is kept only if at least one stored value is non-empty. All REPORT
 * children are merged into one visual inspection, which is created on the first report and
 * appended after every measurement. Its checked texts and pass flags grow as lists separated by
 * character code 1. Dates that match none of the accepted formats fall back to the import time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using ETCXmlParser.TestsStructure;
using Model;

namespace ETCXmlParser.Parsers
{
	class SecutestS2NParser : ParserBase
	{
		protected FieldIdLinker _linker;
		
		public SecutestS2NParser()
		{
			_linker	= new FieldIdLinker( TesterModel.SecutestS2 );
		}

		public List<TestPrototype> ParseMeasurementNode( XmlNode seriesNode )
		{
			List<TestPrototype> results = new List<TestPrototype>();
			ValueVisualInspection visualInspection = null;
			foreach ( XmlNode node in seriesNode.ChildNodes )
			{
				switch ( node.Name )
				{
					case "MEASUREMENT":
					{
						string measurementName = node.Attributes[ "type" ].Value;
						measurementName = measurementName.Replace( '-', '_' );

						TestType testType = _linker.GetMeasurementType( measurementName );

						TestPrototype singleMeasurement = CreateTestPrototype( testType );
						// This continue moves on to the next child of the series node.
						if ( singleMeasurement == null )
							continue;

						ParseMeasurement( node, singleMeasurement );

						//jeżeli wszystkie pola są puste - odrzucamy całr pomiar
						bool allFieldsEmpty = true;
						// A measurement with no stored results at all also counts as empty and is
						// dropped.
						foreach ( string key in singleMeasurement.Results.Values )
							if ( !String.IsNullOrEmpty( key ) )
							{
								allFieldsEmpty = false;
								break;
							}
						if (allFieldsEmpty == false)
							results.Add( singleMeasurement );
						break;
					}
					case "REPORT":
					{
						if ( visualInspection == null )
						{
							visualInspection = (ValueVisualInspection)CreateTestPrototype( TestType.VisualInspection );
							if ( visualInspection == null )
								continue;
						}
						// Each report overwrites tester, date and verdict, so the merged
						// inspection keeps those of the last REPORT.
						ParseBasicInformation( node, visualInspection );
						string foundChecked = visualInspection.GetResult( ValueVisualInspection.TableField.Checked );
						string passedChecked = visualInspection.GetResult( ValueVisualInspection.TableField.Results );
						// Each report appends a separator and then its text. The pass flag list
						// below grows the same way, so texts and flags stay paired by position.
						visualInspection.SetResult( ValueVisualInspection.TableField.Checked, foundChecked + Convert.ToChar( 0x01 ).ToString() + node.Attributes[ "txt" ].Value );
						visualInspection.SetResult( ValueVisualInspection.TableField.Results, passedChecked + Convert.ToChar( 0x01 ).ToString() + node.Attributes[ "passed" ].Value );
						break;
					}
				}
			}

			if ( visualInspection != null )
				results.Add( visualInspection );

			return results;
		}

		private void ParseMeasurement( XmlNode measurementNode, TestPrototype testValue )
		{
			ParseBasicInformation( measurementNode, testValue );

			List<string> resultFields = RetrieveTableFields( testValue.TestType );

			foreach ( XmlNode node in measurementNode.ChildNodes )
			{
				try
				{
					switch ( node.Name )
					{
						case "RESULT":
						{
							string fieldId = _linker.GetTableField( testValue.TestType, node.Attributes[ "resultid" ].Value );
							if ( !resultFields.Contains( fieldId ) )
								break;

							string resultValue = node.Attributes[ "value" ].Value;
							// An empty measured value falls back to the setpoint attribute, but
							// only when that attribute is non-empty.
							if ( String.IsNullOrEmpty( resultValue ) && !String.IsNullOrEmpty( node.Attributes[ "setpoint" ].Value ) )
								resultValue = node.Attributes[ "setpoint" ].Value;

							string resultUnit = node.Attributes[ "unit" ].Value;

							//removing SetPointKey
							if ( resultValue.Contains( "=" ) )
							{
								// Only a value containing exactly one '=' is reduced to its right
								// part, so "Ipe=0.5" becomes "0.5". Any other value is kept as it
								// is.
								string[] splitted = resultValue.Split( new char[] { '=' } );
								if ( splitted.Length == 2 )
								{
									resultValue = splitted[ 1 ];
								}
							}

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

			// A date must match one of these patterns exactly under the invariant culture, for
			// example "05.03.21 14:30:00". A value without seconds can only match the last
			// pattern.
			string[] testMinutesPossibleFormats = {
                                                "dd.MM.yy HH:mm:ss",
                                                "dd.MM.y HH:mm:ss",
																								"dd.MM.y HH:mm",
                                                };

			CultureInfo oInfo = CultureInfo.InvariantCulture;

			DateTime testDate;
			//przypadek Secutest S2 - data testu została wprowadzona
			if ( !DateTime.TryParseExact( measurementNode.Attributes[ "testdate" ].Value, testMinutesPossibleFormats, oInfo, System.Globalization.DateTimeStyles.None, out testDate ) )
			{
				// Unlike the Profitest parser, an unreadable date becomes the current time rather
				// than DateTime.MinValue.
				testDate = DateTime.Now;
			}

			Evaluate evaluation;
			bool result = false;
			string passedResult = measurementNode.Attributes[ "passed" ].Value;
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
