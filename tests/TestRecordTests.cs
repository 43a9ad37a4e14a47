/*
 * Checks one TestRecord: identity by key, copying through Clone, the interface constructor and
 * Assign, its setter rules, its text form, and storage through XmlSerializer and
 * SerializationSurrogate. Full sets every field, and AssertSameContent compares what ToString
 * leaves out. Together they catch any field lost by a copy or a round trip.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Agilent.B1500.Test.Products.ServiceInterface;
using Xunit;

namespace ServiceInterface.Tests
{
	/// <summary>
	/// Keeping, editing, storing and loading one record.
	/// </summary>
	public class TestRecordTests
	{
		internal static TestRecord Full()
		{
			TestRecord record = new TestRecord(Guid.NewGuid());
			record.LinkKey = Guid.NewGuid();
			record.RecordTime = new DateTime(2026, 12, 14, 10, 0, 0);
			record.DeleteTime = new DateTime(2026, 12, 15, 10, 0, 0);
			record.RootTestSetup = "Sweep";
			record.LeafTestSetup = "IdVd";
			record.TestTarget = "W1";
			record.IterationIndex = 2;
			record.Preserved = true;
			record.Flag = "!";
			record.Remarks = "ok";
			record.Parameters = "Vd=1";
			return record;
		}

		static void AssertSameContent(TestRecord expected, TestRecord actual)
		{
			Assert.Equal(expected.ToString(), actual.ToString());
			Assert.Equal(expected.LinkKey, actual.LinkKey);
			Assert.Equal(expected.DeleteTime, actual.DeleteTime);
			Assert.Equal(expected.RootTestSetup, actual.RootTestSetup);
			Assert.Equal(expected.Preserved, actual.Preserved);
			Assert.Equal(expected.Parameters, actual.Parameters);
		}

		#region Keep and edit
		[Fact]
		public void RecordsAreEqualOrderedAndHashedByKeyAlone()
		{
			TestRecord a = Full();
			// Shares a's key but nothing else, yet is equal to it, ordered level with it and
			// hashed alike.
			TestRecord sameKey = new TestRecord(a.Key);
			TestRecord other = Full();

			Assert.True(a.Equals(sameKey));
			Assert.Equal(0, a.CompareTo(sameKey));
			Assert.Equal(a.GetHashCode(), sameKey.GetHashCode());
			Assert.False(a.Equals(other));
			// Records with different keys order as the keys themselves order.
			Assert.Equal(a.Key.CompareTo(other.Key), a.CompareTo(other));
			// Any record follows null, so CompareTo gives 1; a non-record is merely unequal to
			// Equals but makes CompareTo throw.
			Assert.Equal(1, a.CompareTo(null));
			Assert.False(a.Equals("text"));
			Assert.Throws<ArgumentException>(() => a.CompareTo("text"));
		}

		[Fact]
		public void CloneEqualsItsSourceAndCopyingFromTheInterfaceLeavesTheKeysOut()
		{
			TestRecord source = Full();
			TestRecord clone = source.Clone();
			Assert.Equal(source, clone);
			AssertSameContent(source, clone);

			// Copying through the interface brings every field but Key and LinkKey, which are left
			// empty, so the copy reads the same yet is not equal.
			TestRecord copy = new TestRecord((ITestRecord)source);
			Assert.Equal(Guid.Empty, copy.Key);
			Assert.Equal(Guid.Empty, copy.LinkKey);
			Assert.NotEqual(source, copy);
			Assert.Equal(source.ToString(), copy.ToString());
			Assert.Equal(source.Parameters, copy.Parameters);
		}

		[Fact]
		public void AssignCopiesOnlyTheEditableFieldsThroughTheInterfaceRules()
		{
			TestRecord target = Full();
			TestRecord before = target.Clone();
			TestRecord source = new TestRecord(Guid.NewGuid());
			source.DeleteTime = new DateTime(2027, 1, 1);
			// Assign trims the flag to ?, and remarks of only blanks become null.
			source.Flag = "  ?  ";
			source.Remarks = "   ";

			// Assign returns the record it changed.
			Assert.Same(target, target.Assign(source));

			Assert.Equal("?", target.Flag);
			Assert.Null(target.Remarks);
			// Target, parameters, preserved and delete time come from the fresh source; key, link
			// key, time, setups and iteration keep their earlier values.
			Assert.Equal(string.Empty, target.TestTarget);
			Assert.Equal(string.Empty, target.Parameters);
			Assert.False(target.Preserved);
			Assert.Equal(source.DeleteTime, target.DeleteTime);
			Assert.Equal(before.Key, target.Key);
			Assert.Equal(before.LinkKey, target.LinkKey);
			Assert.Equal(before.RecordTime, target.RecordTime);
			Assert.Equal(before.RootTestSetup, target.RootTestSetup);
			Assert.Equal(before.LeafTestSetup, target.LeafTestSetup);
			Assert.Equal(before.IterationIndex, target.IterationIndex);
			Assert.Throws<ArgumentNullException>(() => target.Assign(null));
		}

		[Fact]
		public void IterationRootAndLinkRules()
		{
			TestRecord record = new TestRecord();
			// An iteration index of 0 is read back as 1.
			record.IterationIndex = 0;
			Assert.Equal(1, record.IterationIndex);
			record.IterationIndex = 3;
			Assert.Equal(3, record.IterationIndex);

			Assert.False(record.IsRoot);
			// An empty root name does not make a root.
			record.RootTestSetup = string.Empty;
			Assert.False(record.IsRoot);
			record.RootTestSetup = "Sweep";
			Assert.True(record.IsRoot);

			TestRecord other = new TestRecord();
			// Two fresh records are not linked; sharing a link key links them, and null is not
			// linked.
			Assert.False(record.IsLinkedWith(other));
			record.LinkKey = other.LinkKey = Guid.NewGuid();
			Assert.True(record.IsLinkedWith(other));
			other.LinkKey = Guid.NewGuid();
			Assert.False(record.IsLinkedWith(other));
			Assert.False(record.IsLinkedWith(null));
		}

		[Fact]
		public void ToStringShowsFlagLeafTargetIterationRemarksAndTime()
		{
			TestRecord record = Full();
			// Flag and leaf come first, then target with the iteration in brackets, remarks in
			// quotes, and the time. Empty parts leave no text, and a fresh record's time is
			// DateTime.MaxValue.
			Assert.Equal("! IdVd [W1(2) \"ok\"; " + record.RecordTime + "]", record.ToString());
			TestRecord empty = new TestRecord();
			Assert.Equal("[(1) ; " + DateTime.MaxValue + "]", empty.ToString());
		}
		#endregion

		#region Store and load
		[Fact]
		public void XmlRoundTripKeepsEveryField()
		{
			TestRecord record = Full();
			// LinkState is set only to show it is not stored: it loads as None.
			record.LinkState = TestRecordLinkStates.Last;
			XmlSerializer serializer = new XmlSerializer(typeof(TestRecord));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, record);

			TestRecord loaded = (TestRecord)serializer.Deserialize(new StringReader(writer.ToString()));

			Assert.Equal(record, loaded);
			AssertSameContent(record, loaded);
			Assert.Equal(TestRecordLinkStates.None, loaded.LinkState);
		}

		[Fact]
		public void SurrogateRoundTripKeepsEveryFieldAndLoadsDataWithoutTheOptionalOnes()
		{
			TestRecord.SerializationSurrogate surrogate = new TestRecord.SerializationSurrogate();
			StreamingContext context = new StreamingContext();
			TestRecord record = Full();
			SerializationInfo info = new SerializationInfo(typeof(TestRecord), new FormatterConverter());
			// Writes each field of record into info under the surrogate's entry names.
			surrogate.GetObjectData(record, info, context);

			TestRecord loaded = (TestRecord)surrogate.SetObjectData(new TestRecord(), info, context, null);
			Assert.Equal(record, loaded);
			AssertSameContent(record, loaded);

			SerializationInfo older = new SerializationInfo(typeof(TestRecord), new FormatterConverter());
			foreach (SerializationEntry entry in info)
			{
				// Copies every entry except delete time and parameters, like data written without
				// them.
				if (entry.Name != TestRecord.SerializationSurrogate.DeleteTime && entry.Name != TestRecord.SerializationSurrogate.Parameters)
					older.AddValue(entry.Name, entry.Value);
			}
			TestRecord prior = new TestRecord();
			prior.DeleteTime = new DateTime(2020, 1, 1);
			prior.Parameters = "prior";
			// Loading such data leaves prior's own delete time and parameters alone, while the
			// rest, key and remarks among them, are overwritten.
			surrogate.SetObjectData(prior, older, context, null);
			Assert.Equal(record.Key, prior.Key);
			Assert.Equal("ok", prior.Remarks);
			Assert.Equal(new DateTime(2020, 1, 1), prior.DeleteTime);
			Assert.Equal("prior", prior.Parameters);
		}
		#endregion
	}
}
