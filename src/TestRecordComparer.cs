/*
 * Orders test records for IComparer-based sorts. A shared base casts both objects to ITestRecord,
 * places nulls, and asks each subclass to compare one field, falling back to RecordTime when that
 * field ties. The Reversed flag, set at construction or later, flips the main order. XmlRoot
 * attributes and the parameterless constructors let XmlSerializer save and restore these
 * comparers, including the public Reversed property.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	[Serializable]
	[XmlRoot("TestRecordComparer",
		Namespace="Agilent.B1500.Test.Products.ServiceInterface")]
	public abstract class TestRecordComparer : IComparer
	{
		private bool reversed;
		
		protected TestRecordComparer(bool reversed)
		{
			this.reversed = reversed;
		}
	
		public bool Reversed
		{
			get{return this.reversed;}
			set{this.reversed = value;}
		}

		#region IComparer ƒƒ“ƒoEƒCƒxƒ“ƒg

		/// <summary>
		/// With Reversed false the arguments are swapped before comparing, so the default order is
		/// descending: largest field value first and null records last. Reversed true gives
		/// ascending order with nulls first. Example: IterationIndex values 1 and 3 sort as 3, 1 by
		/// default.
		/// </summary>
		public int Compare(object a, object b)
		{
			try
			{
				return this.reversed ?
					this.Compare((ITestRecord)a, (ITestRecord)b):
					this.Compare((ITestRecord)b, (ITestRecord)a);
			}
			catch(InvalidCastException)
			{
				// Raised when either argument is not an ITestRecord; a null argument casts without
				// error and reaches the null handling below.
				throw new ArgumentException();
			}
		}

		#endregion

		/// <summary>
		/// Subclasses compare one field of a against b in ascending sense; both records are
		/// non-null when this is called.
		/// </summary>
		protected abstract int CompareForItem(ITestRecord a, ITestRecord b);
		protected static int CompareForRecordTime(ITestRecord a, ITestRecord b)
		{
			return a.RecordTime.CompareTo(b.RecordTime);
		}

		/// <summary>
		/// A null record ranks below any record, and two nulls are equal; the caller has already
		/// applied any argument swap.
		/// </summary>
		private int Compare(ITestRecord a, ITestRecord b)
		{
			if(a != null)
			{
				if(b != null)
				{
					return this.CompareTestRecords(a, b);
				}
				else
					return 1;
			}
			else if(b != null)
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// The tie-break flips its arguments when Reversed is true, cancelling the outer swap, so
		/// records with equal fields come out newest RecordTime first in both directions. Example,
		/// default: Compare(x, y) runs this with (y, x), and y.RecordTime.CompareTo(x.RecordTime)
		/// is negative when x is newer, putting x first.
		/// </summary>
		private int CompareTestRecords(ITestRecord a, ITestRecord b)
		{
			int result = this.CompareForItem(a, b);
			if(result != 0)
				return result;
			else
				return this.reversed ? 
					CompareForRecordTime(b, a) : 
					CompareForRecordTime(a, b);
		}
	}

	[Serializable]
	[XmlRoot("RecordTimeComparer", 
		Namespace="Agilent.B1500.Test.Products.ServiceInterface")]
	public class RecordTimeComparer : TestRecordComparer
	{
		/// <summary>
		/// XmlSerializer needs this parameterless constructor; it leaves Reversed false.
		/// </summary>
		public RecordTimeComparer():this(false)
		{}

		public RecordTimeComparer(bool reversed):base(reversed)
		{}
		#region TestRecordComparer ƒƒ“ƒoEƒCƒxƒ“ƒg

		/// <summary>
		/// The base tie-break repeats this same comparison, so records with equal times compare as
		/// 0.
		/// </summary>
		protected override int CompareForItem(ITestRecord a, ITestRecord b)
		{
			return CompareForRecordTime(a, b);
		}

		#endregion
	}
	
	[Serializable]
	[XmlRoot("TestSetupComparer", 
		Namespace="Agilent.B1500.Test.Products.ServiceInterface")]
	public class TestSetupComparer : TestRecordComparer
	{
		public TestSetupComparer():this(false)
		{}

		public TestSetupComparer(bool reversed):base(reversed)
		{}
		#region TestRecordComparer ƒƒ“ƒoEƒCƒxƒ“ƒg

		protected override int CompareForItem(ITestRecord a, ITestRecord b)
		{
			return a.LeafTestSetup.CompareTo(b.LeafTestSetup);
		}
		#endregion
	}

	[Serializable]
	[XmlRoot("TestTargetComparer", 
		Namespace="Agilent.B1500.Test.Products.ServiceInterface")]
	public class TestTargetComparer : TestRecordComparer
	{
		public TestTargetComparer():this(false)
		{}

		public TestTargetComparer(bool reversed):base(reversed)
		{}

		#region TestRecordComparer ƒƒ“ƒoEƒCƒxƒ“ƒg

		protected override int CompareForItem(ITestRecord a, ITestRecord b)
		{
			return a.TestTarget.CompareTo(b.TestTarget);
		}

		#endregion
	}

	[Serializable]
	[XmlRoot("IterationIndexComparer", 
		Namespace="Agilent.B1500.Test.Products.ServiceInterface")]
	public class IterationIndexComparer : TestRecordComparer
	{
		public IterationIndexComparer():this(false)
		{}

		public IterationIndexComparer(bool reversed):base(reversed)
		{}

		#region TestRecordComparer ƒƒ“ƒoEƒCƒxƒ“ƒg

		protected override int CompareForItem(ITestRecord a, ITestRecord b)
		{
			return a.IterationIndex.CompareTo(b.IterationIndex);
		}

		#endregion
	}

	[Serializable]
	[XmlRoot("VolatilityComparer", 
		Namespace="Agilent.B1500.Test.Products.ServiceInterface")]
	public class VolatilityComparer : TestRecordComparer
	{
		public VolatilityComparer():this(false)
		{}

		public VolatilityComparer(bool reversed):base(reversed)
		{}

		#region TestRecordComparer ƒƒ“ƒoEƒCƒxƒ“ƒg

		protected override int CompareForItem(ITestRecord a, ITestRecord b)
		{
			return a.Preserved.CompareTo(b.Preserved);
		}

		#endregion
	}

	[Serializable]
	[XmlRoot("FlagComparer", 
		Namespace="Agilent.B1500.Test.Products.ServiceInterface")]
	public class FlagComparer : TestRecordComparer
	{
		public FlagComparer():this(false)
		{}

		public FlagComparer(bool reversed):base(reversed)
		{}

		#region TestRecordComparer ƒƒ“ƒoEƒCƒxƒ“ƒg

		protected override int CompareForItem(ITestRecord a, ITestRecord b)
		{
			// String.Compare here is culture-sensitive and case-sensitive, and ranks a null Flag
			// below any string.
			return String.Compare(a.Flag, b.Flag);
		}

		#endregion
	}

	[Serializable]
	[XmlRoot("RemarksComparer", 
		Namespace="Agilent.B1500.Test.Products.ServiceInterface")]
	public class RemarksComparer : TestRecordComparer
	{
		public RemarksComparer():this(false)
		{}

		public RemarksComparer(bool reversed):base(reversed)
		{}

		#region TestRecordComparer ƒƒ“ƒoEƒCƒxƒ“ƒg

		protected override int CompareForItem(ITestRecord a, ITestRecord b)
		{
			// String.Compare ranks a null Remarks on either side below any string.
			return String.Compare(a.Remarks, b.Remarks);
		}

		#endregion
	}
}
