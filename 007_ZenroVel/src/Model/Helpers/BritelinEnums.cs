/*
 * Integer codes for file kinds and tree node kinds; nodes store the NodeType value as a plain int,
 * which the service compares directly.
 */
using System;
namespace ZenroVel.Model.Helpers
{
	class BRITELINEnums
	{

		internal enum FileType
		{
			Photo = 0,
			Other = 1,
		}

		internal enum NodeType
		{
			Customer = 0,
			Object = 1,
			Device = 2,
			Room = 3,
			Group = 4,
			Mesuring_Point = 5,
			RCD = 6,
			EL_Circuit = 7,
			Machine = 8,
			Ground = 9,
			Property = 10,
			Plane = 11,
			Cabinet = 12,
		}
	}
}
