using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>
	/// Represents a collection of test-records to sort and to inquire its composition. </summary>
	public class TestRecordCollection : CollectionBase
	{
		/// <summary>Creates an instance of the TestRecordCollection object.</summary>
		public TestRecordCollection()
		{ }

		/// <summary>Creates an instance of the TestRecordCollection object which contains the specified object(s).</summary>
		/// <param name="items">A set of objects to be added to this instance of the TestRecordCollection object.</param>
		public TestRecordCollection(ITestRecord[] items)
		{
			// InnerList.AddRange bypasses the CollectionBase OnInsert hooks, and a null array
			// throws ArgumentNullException.
			InnerList.AddRange(items);
		}

		/// <summary>Creates an instance of the TestRecordCollection object with pre-allocating memory for the internal container.</summary>
		/// <param name="capacity">Specifies capacity of the internal container.</param>
		public TestRecordCollection(int capacity)
		{
			// A negative capacity throws ArgumentOutOfRangeException from the underlying
			// ArrayList.
			this.InnerList.Capacity = capacity;
		}

		/// <summary>Returns the current capacity of this instance of the TestRecordCollection object.</summary>
		public int Capacity
		{
			get { return this.InnerList.Capacity; }
			set { this.InnerList.Capacity = value; }
		}

		/// <c>ITestRecord</c> object collected in this instance of the TestRecordCollection.
		public ITestRecord this[int index]
		{
			// Throws InvalidCastException if the stored element does not implement ITestRecord.
			get { return (ITestRecord)List[index]; }
			set { List[index]= value; }
		}
		
		/// <summary>Gets an index of the specified ITestRecord object.</summary>
		/// <param name="item">ITestRecord object to be targeted to.</param>
		/// <returns>Returns zero-based index of the <c>ITestRecord</c> or <b>-1</b> if not found.</returns>
		public int IndexOf(ITestRecord item)
		{
			return List.IndexOf(item);
		}

		/// <summary>Evaluates if a certain member is in the collection. </summary>
		/// <param name="item">A member ITestRecord object to be evaluated.</param>
		/// <returns>Returns <b>true</b> if the member is collected in this instance of the TestRecordCollection object, or returns <b>false</b> otherwise.</returns>
		public bool Contains(ITestRecord item)
		{
			return List.Contains(item);
		}

		/// <summary>Appends the specified ITestRecord object to the collection. </summary>
		/// <param name="item">A ITestRecord object to be appended.</param>
		public void Add(ITestRecord item)
		{
			List.Add(item);
		}

		/// <summary>Appends elements of the specified array to the collection. </summary>
		/// <param name="items">An array of ITestRecord objects to be appended.</param>
		public void AddRange(ITestRecord[] items)
		{
			// Appends in one step through InnerList, so CollectionBase validation hooks do not run
			// for these items; a null array throws.
			InnerList.AddRange(items);
		}

		/// <summary>Inserts the specified ITestRecord into the index of this instance of the TestRecordCollection object. </summary>
		/// <param name="index">Index of the insertion point.</param>
		/// <param name="item">A ITestRecord object to be inserted.</param>
		public void Insert(int index, ITestRecord item)
		{
			List.Insert(index, item);
		}

		/// <summary>Removes a member ITestRecord object from this instance of the TestRecordCollection object.</summary>
		/// <param name="item">A member ITestRecord to be removed.</param>
		public void Remove(ITestRecord item)
		{
			List.Remove(item);
		}

		/// <summary>Sorts members of this instance of the TestRecordCollection object in descending order.</summary>
		/// <param name="comparer">Selects the DateTime value that represents a sort key.</param>
		public void Sort(Func<ITestRecord, DateTime> comparer)
		{
			// Copies into a typed array first so LINQ can order by the selected DateTime key.
			ITestRecord[] result= (ITestRecord[])InnerList.ToArray(typeof(ITestRecord));
			// Newest first: a key of 10:05 sorts before one of 09:30. OrderByDescending is stable,
			// so equal keys keep their current relative order. The query reads the copy in result,
			// so the list can be cleared before it runs.
			InnerList.Clear();
			InnerList.AddRange(Enumerable.ToArray(Enumerable.OrderByDescending(result, comparer)));
		}

		public ITestRecord[] ToArray()
		{
			// Returns a fresh array; changing it does not change this collection.
			return (ITestRecord[])InnerList.ToArray(typeof(ITestRecord));
		}
	}
}
