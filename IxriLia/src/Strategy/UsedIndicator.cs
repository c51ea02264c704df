/*
 * Value type identifying an indicator a strategy uses by its type, custom ID and index; the name
 * and period are carried along but play no part in equality or hashing.
 */
using System;
using System.Drawing.Drawing2D;
using StrategyInterface;

namespace IxriLia.Strategy
{
	public struct UsedIndicator
	{
		public UsedIndicator (IndicatorType IType, int CustomIndicatorID, string CustomIndicatorName, int Index, int Period)
		{
			this.IType = IType;
			this.CustomIndicatorID = CustomIndicatorID;
			this.CustomIndicatorName = CustomIndicatorName;
			this.Index = Index;
			this.Period = Period;
		}
		
		/// <summary>
		/// Leaves the name empty, so ToString falls back to the type name, and sets period to zero.
		/// </summary>
		public UsedIndicator (IndicatorType IType, int CustomIndicatorID, int Index):
		this (IType, CustomIndicatorID, string.Empty, Index, 0)
		{
		}

		public IndicatorType IType { get; }

		public int CustomIndicatorID { get; }

		public string CustomIndicatorName { get; }

		public int Index { get; }

		public int Period { get; }

		// overloaded == and != operators
		public static bool operator == (UsedIndicator c1, UsedIndicator c2)
		{
			// Name and period are ignored, so entries that differ only there count as equal.
			return c1.IType == c2.IType && c1.CustomIndicatorID == c2.CustomIndicatorID && c1.Index == c2.Index;
		}

		public static bool operator != (UsedIndicator c1, UsedIndicator c2)
		{
			return !(c1 == c2);
		}

		//  overridden object.equals and object.GetHashCode
		public override bool Equals (Object obj)
		{
			return obj is UsedIndicator && this == (UsedIndicator)obj;
		}

		public override int GetHashCode ()
		{
			// Hashes the same three fields that == compares, so hashing agrees with equality.
			return new {
				p1 = IType,
				p2 = CustomIndicatorID,
				p3 = Index
			}.GetHashCode ();
		}

		public override string ToString ()
		{
			// With an empty name and Index 2, the result is the type name followed by "_2"; Index
			// 0 adds no suffix.
			return (CustomIndicatorName != string.Empty ? CustomIndicatorName : IType.ToString()) + (Index != 0 ? "_" + Index : string.Empty);
		}
	}
}
