/*
 * Checks record ordering: TestRecordCollection.Sort with a key selector, and each
 * TestRecordComparer. A comparer sorts by its own item, descending unless Reversed, and breaks
 * ties newest first. It places a null record last, puts a missing flag or remarks after any value,
 * and rejects an argument that is not a record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Agilent.B1500.Test.Products.ServiceInterface;
using Xunit;

namespace ServiceInterface.Tests
{
	/// <summary>
	/// Sorting records with the collection and with the comparers.
	/// </summary>
	public class SortTests
	{
		static TestRecord At(int minute)
		{
			TestRecord record = new TestRecord(Guid.NewGuid());
			record.RecordTime = new DateTime(2026, 12, 14, 10, minute, 0);
			return record;
		}

		[Fact]
		public void CollectionSortPutsTheNewestFirst()
		{
			TestRecord early = At(0), middle = At(30), late = At(50);
			TestRecordCollection collection = new TestRecordCollection(new ITestRecord[] { middle, early, late });
			// Sorting by record time puts 10:50 first and 10:00 last.
			collection.Sort(delegate(ITestRecord record) { return record.RecordTime; });
			Assert.Equal(new ITestRecord[] { late, middle, early }, collection.ToArray());
		}

		/// <summary>
		/// Each comparer with a record low in its item and one high in it; the low one is the newer,
		/// so a comparer that fell back on the time would put it first.
		/// </summary>
		public static IEnumerable<object[]> Comparers()
		{
			// For the time comparer the high action adds an hour, so b at 10:00 becomes 11:00 and
			// is the newer; for the others the high record b is the older one.
			yield return new object[] { new RecordTimeComparer(), (Action<TestRecord>)(r => { }), (Action<TestRecord>)(r => r.RecordTime = r.RecordTime.AddHours(1)) };
			yield return new object[] { new TestSetupComparer(), (Action<TestRecord>)(r => r.LeafTestSetup = "A"), (Action<TestRecord>)(r => r.LeafTestSetup = "B") };
			yield return new object[] { new TestTargetComparer(), (Action<TestRecord>)(r => r.TestTarget = "A"), (Action<TestRecord>)(r => r.TestTarget = "B") };
			yield return new object[] { new IterationIndexComparer(), (Action<TestRecord>)(r => r.IterationIndex = 1), (Action<TestRecord>)(r => r.IterationIndex = 2) };
			// Not preserved ranks below preserved, and below, ! ranks below ?.
			yield return new object[] { new VolatilityComparer(), (Action<TestRecord>)(r => r.Preserved = false), (Action<TestRecord>)(r => r.Preserved = true) };
			yield return new object[] { new FlagComparer(), (Action<TestRecord>)(r => r.Flag = "!"), (Action<TestRecord>)(r => r.Flag = "?") };
			yield return new object[] { new RemarksComparer(), (Action<TestRecord>)(r => r.Remarks = "a"), (Action<TestRecord>)(r => r.Remarks = "b") };
		}

		[Theory]
		[MemberData(nameof(Comparers))]
		public void ComparersSortDescendingByDefaultAndAscendingWhenReversed(TestRecordComparer comparer, Action<TestRecord> low, Action<TestRecord> high)
		{
			// a gets the low value and b the high one; descending by default puts b first, so for
			// every comparer but time the item outweighs b being older.
			TestRecord a = At(30), b = At(0);
			low(a);
			high(b);
			ITestRecord[] records = new ITestRecord[] { a, b };

			Array.Sort(records, comparer);
			Assert.Equal(new ITestRecord[] { b, a }, records);
			comparer.Reversed = true;
			Array.Sort(records, comparer);
			Assert.Equal(new ITestRecord[] { a, b }, records);
		}

		[Fact]
		public void TiesGoNewestFirstAndNullsLastByDefault()
		{
			TestRecord older = At(0), newer = At(30);
			older.TestTarget = newer.TestTarget = "W1";
			TestTargetComparer comparer = new TestTargetComparer();

			ITestRecord[] records = new ITestRecord[] { null, older, newer };
			Array.Sort(records, comparer);
			Assert.Equal(new ITestRecord[] { newer, older, null }, records);

			comparer.Reversed = true;
			Array.Sort(records, comparer);
			// Reversing moves the null record first, yet the tie still goes newest first, so the
			// fallback on time is not reversed.
			Assert.Equal(new ITestRecord[] { null, newer, older }, records);
		}

		/// <summary>
		/// A record of another implementation whose every member gives its type's default, so its
		/// flag and remarks are null.
		/// </summary>
		public class DefaultRecord : DispatchProxy
		{
			protected override object Invoke(MethodInfo method, object[] args)
			{
				// Members returning a value type give a zeroed value and everything else gives
				// null, strings included, so flag and remarks read as null.
				return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
			}
		}

		[Fact]
		public void AMissingFlagOrRemarksSortsBelowAnyOnEitherSide()
		{
			TestRecord record = At(0);
			record.Flag = record.Remarks = "a";
			// Creates an ITestRecord proxy that routes every member through Invoke.
			ITestRecord empty = DispatchProxy.Create<ITestRecord, DefaultRecord>();
			foreach (TestRecordComparer comparer in new TestRecordComparer[] { new FlagComparer(), new RemarksComparer() })
			{
				// The record with flag or remarks a sorts first whichever side of Compare it is
				// on.
				Assert.True(comparer.Compare(record, empty) < 0);
				Assert.True(comparer.Compare(empty, record) > 0);
			}
		}

		[Fact]
		public void ComparingSomethingThatIsNoRecordThrows()
		{
			IComparer comparer = new FlagComparer();
			// Through the non-generic IComparer, a string as one side throws ArgumentException.
			Assert.Throws<ArgumentException>(() => comparer.Compare(At(0), "text"));
		}
	}
}
