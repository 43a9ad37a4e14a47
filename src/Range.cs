/*
 * Defines inclusive ranges of DateTime and int values that can be cloned and tested with Contains.
 * The parameterless constructors span the whole type, so a default range contains every value.
 */
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	#region DateTimeRange
	[Serializable]
	public class DateTimeRange : ICloneable
	{
		DateTime minValue;
		DateTime maxValue;

		public DateTimeRange() : this(DateTime.MinValue, DateTime.MaxValue) {}		
		/// <summary>
		/// Bounds are not checked; if minValue is later than maxValue, Contains returns false for
		/// every value.
		/// </summary>
		public DateTimeRange(DateTime minValue, DateTime maxValue)
		{
			this.minValue = minValue;
			this.maxValue = maxValue;
		}
		protected DateTimeRange(DateTimeRange source)
		{
			this.minValue = source.minValue;
			this.maxValue = source.maxValue;
		}

		public DateTime MinValue { get { return minValue; } set { minValue = value; } }
		public DateTime MaxValue { get { return maxValue; } set { maxValue = value; } }

		public DateTimeRange Clone() { return new DateTimeRange(this); }
		#region ICloneable Members
		object ICloneable.Clone() { return Clone(); }
		#endregion

		/// <summary>
		/// Both ends are inclusive: a value equal to MinValue or MaxValue is contained.
		/// </summary>
		public bool Contains(DateTime value) { return (value >= minValue) && (value <= maxValue); }
	}
	#endregion

	#region IntRange
	[Serializable]
	public class IntRange : ICloneable
	{
		int minValue;
		int maxValue;

		public IntRange() : this(int.MinValue, int.MaxValue) {}
		/// <summary>
		/// No ordering check: IntRange(5, 2) contains nothing.
		/// </summary>
		public IntRange(int minValue, int maxValue)
		{
			this.minValue = minValue;
			this.maxValue = maxValue;
		}
		public IntRange(IntRange source)
		{
			this.minValue = source.minValue;
			this.maxValue = source.maxValue;
		}

		public int MinValue { get { return minValue; } set { minValue = value; } }
		public int MaxValue { get { return maxValue; } set { maxValue = value; } }

		public IntRange Clone() { return new IntRange(this); }
		#region ICloneable Members
		object ICloneable.Clone() { return Clone(); }
		#endregion

		/// <summary>
		/// Inclusive at both ends, for example 3 to 7 contains 3 and 7 but not 8.
		/// </summary>
		public bool Contains(int value) { return (value >= minValue) && (value <= maxValue); }
	}
	#endregion
}
