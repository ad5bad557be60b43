/*
 * Shared helpers for the tester-specific parsers: they build a result object for a test type by
 * reflection, list the field names that type accepts, and turn a raw value plus unit into display
 * text.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;
using Model;

namespace ETCXmlParser.Parsers
{
	abstract class ParserBase
	{
		protected TestPrototype CreateTestPrototype( TestType testType )
		{
			try
			{
				// The class name comes from the enum name, so TestType.VisualInspection resolves
				// to ETCXmlParser.TestsStructure.ValueVisualInspection. With throwOnError false an
				// unknown name gives null, and any later failure also yields null.
				Type classType = Type.GetType( String.Format( "ETCXmlParser.TestsStructure.Value{0}", testType ), false );
				if ( classType == null )
					return null;

				return (TestPrototype)Activator.CreateInstance( classType );
			}
			catch ( Exception )
			{
				return null;
			}
		}

		protected List<string> RetrieveTableFields( TestType testType )
		{
			List<string> resultsList = new List<string>();
			Type classType = Type.GetType( String.Format( "ETCXmlParser.TestsStructure.Value{0}", testType ), false );
			if ( classType == null )
				return resultsList;

			// The '+' form names the nested TableField type. The names of its public static fields
			// (the member names, if it is an enum) are the only keys a parsed result may use.
			Type nestedType = Type.GetType( "ETCXmlParser.TestsStructure." + classType.Name + "+TableField" );
			FieldInfo[] fields = nestedType.GetFields( BindingFlags.Public | BindingFlags.Static );
			foreach ( FieldInfo field in fields )
			{
				resultsList.Add( field.Name );
			}
			return resultsList;
		}

		protected string FormatResult( string value, string unit )
		{
			double result;
			ValueOperation.EnumPrefix prefix;
			ValueOperation.EnumUnit finalUnit;
			// A failed parse becomes "---". A number with no unit is shown alone, a percent gets
			// "%", and any other unit gets its enum name appended. Decimal formatting never uses
			// exponent notation.
			if ( !ValueOperation.TryParse( value + unit, out result, out finalUnit, out prefix ) )
			{
				return "---";
			}

			else if ( finalUnit == ValueOperation.EnumUnit.NaN )
			{
				return Convert.ToDecimal( result ).ToString();
			}

			else if ( finalUnit == ValueOperation.EnumUnit.Percent )
			{
				return Convert.ToDecimal( result ).ToString() + "%";
			}

			else
			{
				return Convert.ToDecimal( result ).ToString() + finalUnit;
			}
		}
	}
}
