/*
 * Turns a Secutest S4 log node into test result objects. A GROUP node is walked recursively, so
 * groups may nest. A MEASUREMENT node contributes one result per MEASUREMENT_STEP child. Each step
 * shares the measurement's tester and time and takes its verdict from its own numeric passed code.
 * Visual inspection steps collect question texts and answers into two lists separated by character
 * code 1, while other steps read PARAM values and timed TUPLE readings with optional limits. Nodes
 * with any other name give an empty list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ETCXmlParser.TestsStructure;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;

namespace ETCXmlParser.Parsers
{
	class SecutestS4Parser : ParserBase
	{
		private FieldIdLinker _linker;

		public SecutestS4Parser()
		{
			_linker = new FieldIdLinker( TesterModel.SecutestS4 );
		}

		public List<TestPrototype> ParseMeasurementNode( XmlNode seriesNode )
		{
			List<TestPrototype> results = new List<TestPrototype>();
			DateTime seriesMeasurementsDate = DateTime.Now;//jeżeli dla całej grupy nie uda się wyznaczyć, wstawiamy aktualny czas importu
			switch ( seriesNode.Name )
			{
				case "MEASUREMENT":
				{
					string groupTester = seriesNode.Attributes[ "tester" ].Value;
					// The time attribute is parsed with the current culture; when that fails, the
					// import time is used for every step of this measurement.
					if ( !DateTime.TryParse( seriesNode.Attributes[ "time" ].Value, out seriesMeasurementsDate ) )
						seriesMeasurementsDate = DateTime.Now;
					XmlNodeList measurementsNodes = seriesNode.SelectNodes( "MEASUREMENT_STEP" );
					foreach ( XmlElement measurementNode in measurementsNodes )
					{
						string measurementName = measurementNode.Attributes[ "function" ].Value;
						TestType testType = _linker.GetMeasurementType( measurementName );
						TestPrototype singleMeasurement = CreateTestPrototype( testType );
						Evaluate evaluation;
						// Step codes: "0" is PASS, "1" is FAIL, "2" is SKIP, and anything else is
						// OTHER.
						switch ( measurementNode.Attributes[ "passed" ].Value )
						{
							case "0":
								evaluation = Evaluate.PASS;
								break;
							case "1":
								evaluation = Evaluate.FAIL;
								break;
							case "2":
								evaluation = Evaluate.SKIP;
								break;
							default:
								evaluation = Evaluate.OTHER;
								break;
						}
						if ( singleMeasurement != null )
						{
							// Tester, date and verdict are set here because this parser's
							// ParseMeasurement does not read them.
							singleMeasurement.TestDate = seriesMeasurementsDate;
							singleMeasurement.Tester = groupTester;
							singleMeasurement.Evaluation = evaluation;

							ParseMeasurement( measurementNode, singleMeasurement );
							results.Add( singleMeasurement );
						}
					}

					break;
				}
				case "GROUP":
				{
					XmlNodeList groupsNodes = seriesNode.ChildNodes;
					foreach ( XmlNode node in groupsNodes )
					{
						List<TestPrototype> singleSeries = ParseMeasurementNode( node );
						if ( singleSeries != null && singleSeries.Count > 0 )
							results.AddRange( singleSeries );
					}
					break;
				}
			}
			return results;
		}

		private void ParseMeasurement( XmlNode measurementNode, TestPrototype testValue )
		{
			List<string> resultFields = RetrieveTableFields( testValue.TestType );

			//VisualInspection ma inny format logów
			if ( testValue.TestType == TestType.VisualInspection )
			{
				//visual special way
				string checkedParams = string.Empty;
				string resultsParams = string.Empty;
				
				//Zawiera odpowiedzi na pytanie wizualne
				foreach ( XmlNode node in measurementNode.ChildNodes )
				{
					if ( node.Name == "SIGHT_CHECK" )
					{
						checkedParams = checkedParams + node.Attributes[ "question" ].Value + Convert.ToChar( 1 ).ToString();
						// An answer of "0" is recorded as True and any other answer as False.
						// Every question and answer is followed by a separator, so both lists end
						// with one.
						resultsParams = resultsParams + ( ( ( node.Attributes[ "answer" ].Value != "0" ) ? Boolean.FalseString : Boolean.TrueString ) ) + Convert.ToChar( 1 ).ToString();
					}
				}

				testValue.Results.Add( ValueVisualInspection.TableField.Checked.ToString(), checkedParams );
				testValue.Results.Add( ValueVisualInspection.TableField.Results.ToString(), resultsParams );
			}
			else
			{
				foreach ( XmlNode node in measurementNode.ChildNodes )
				{
					try
					{
						string fieldId;
						switch ( node.Name )
						{
							case "PARAM":
							{
								fieldId = _linker.GetTableField( testValue.TestType, node.Attributes[ "txt" ].Value );
								if ( !resultFields.Contains( fieldId ) )
									break;

								// A non-empty value_str is stored as written; only when it is
								// empty are value and unit formatted.
								string value = node.Attributes[ "value_str" ].Value;
								if ( String.IsNullOrEmpty( value ) )
								{
									string unit = node.Attributes[ "unit" ].Value;
									value = node.Attributes[ "value" ].Value;
									value = FormatResult( value, unit );
								}

								testValue.Results.Add( fieldId, value );
								break;
							}
							//pomiary czatowe
							case "TUPLE":
							{
								string value = node.Attributes[ "duration" ].Value;
								// The duration is stored under "Time" in seconds, without checking
								// it against the declared fields.
								testValue.Results.Add( "Time", FormatResult( value, "s" ) );
								foreach ( XmlElement secondLevelNode in node.ChildNodes )
								{
									fieldId = _linker.GetTableField( testValue.TestType, secondLevelNode.Attributes[ "name" ].Value );
									// This break leaves the loop over the tuple's children, so
									// readings that come after an undeclared name are not read.
									if ( !resultFields.Contains( fieldId ) )
										break;
									string measurementUnit = secondLevelNode.Attributes[ "unit" ].Value;
									value = secondLevelNode.Attributes[ "value" ].Value;
									value = FormatResult( value, measurementUnit );
									testValue.Results.Add( fieldId, value );
									if ( secondLevelNode.HasChildNodes )
									{
										// Only the first grandchild is read; it supplies the limit
										// value and its range code.
										XmlElement thirdLevelNode = (XmlElement)secondLevelNode.FirstChild;
										value = thirdLevelNode.Attributes[ "value" ].Value;
										value = FormatResult( value, measurementUnit );
										int moreThanValue;
										if ( !Int32.TryParse( thirdLevelNode.Attributes[ "range" ].Value, out moreThanValue ) )
											break;

										LimitSign limitSign = (LimitSign)moreThanValue;
										// Lesser-type codes make the limit an upper bound (_Max),
										// and all other codes a lower bound (_Min). The stored
										// text is the numeric code, a separator, then the
										// formatted limit.
										switch ( limitSign )
										{
											case LimitSign.Lesser:
											case LimitSign.LesserOrEqual:
											case LimitSign.AbsLesser:
											case LimitSign.AbsLesserOrEqual:
												testValue.Results.Add( fieldId + "_Max", moreThanValue + Convert.ToChar( 1 ).ToString() + value );
												break;
											default:
												testValue.Results.Add( fieldId + "_Min", moreThanValue + Convert.ToChar( 1 ).ToString() + value );
												break;
										}
									}
								}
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
		}
	}
}
