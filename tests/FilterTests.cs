/*
 * Checks TestRecordFilter in its two modes, legacy single criteria and a list of conditions joined
 * by And or Or. Also covers Link's chain states, storage as XML and Clone, and the choices
 * TestRecordFilterOption offers. Every case reads the same four records, and Kept turns a result
 * into the indices it kept, so each expectation is a short digit string.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Agilent.B1500.Test.Products.ServiceInterface;
using Xunit;

namespace ServiceInterface.Tests
{
	/// <summary>
	/// Linking and filtering records, storing a filter, and the choices a filter offers.
	/// </summary>
	public class FilterTests
	{
		static TestRecord Record(string flag, string setup, string target, string remarks, int minute, int iteration, bool preserved)
		{
			TestRecord record = new TestRecord(Guid.NewGuid());
			record.Flag = flag;
			record.LeafTestSetup = setup;
			record.TestTarget = target;
			record.Remarks = remarks;
			record.RecordTime = new DateTime(2026, 12, 14, 10, minute, 0);
			record.IterationIndex = iteration;
			record.Preserved = preserved;
			return record;
		}

		/// <summary>
		/// Only record 3 is not preserved, so every case that keeps the default choices drops it.
		/// </summary>
		readonly ITestRecord[] records = new ITestRecord[]
		{
			Record("!", "IdVd", "W1-A", "ok", 0, 1, true),
			Record("!?", "IdVg", "W1", "ok run", 30, 2, true),
			Record("?", "Cv", "W2", null, 50, 3, true),
			Record("!", "Spot", "W3", "gone", 20, 1, false),
		};

		/// <summary>
		/// The indices in records of the records that the filter keeps, for example "02".
		/// </summary>
		string Kept(TestRecordFilter filter)
		{
			// The digits follow the order of the filter's result.
			return string.Concat(filter.Filter(records).Select(r => Array.IndexOf(records, r)));
		}

		/// <summary>
		/// A condition list from rows such as "Flag|Matches|!" and "And|Remarks|Contains|x".
		/// </summary>
		static TestRecordFilter Conditions(params string[] rows)
		{
			int n = rows.Length;
			TestRecordFilter filter = new TestRecordFilter();
			filter.AndOrList = new string[n];
			filter.ObjectTypeList = new string[n];
			filter.StrOperatorList = new string[n];
			filter.GroupList = new bool[n];
			filter.RecordTimeRangeList = new DateTimeRange[n];
			filter.IterationIndexRangeList = new IntRange[n];
			filter.FlagList = new StringPattern[n];
			filter.TestSetupList = new StringPattern[n];
			filter.TestTargetList = new StringPattern[n];
			filter.RemarksList = new StringPattern[n];
			for (int i = 0; i < n; i++)
			{
				// The first row gets a leading bar so its empty And/Or lands at index 0 and its
				// subject at index 1, as in later rows; a row such as Date(From)|| yields an empty
				// operator and value.
				string[] row = ((i == 0) ? "|" + rows[i] : rows[i]).Split('|');
				filter.AndOrList[i] = row[0];
				filter.ObjectTypeList[i] = row[1];
				filter.StrOperatorList[i] = row[2];
				filter.RecordTimeRangeList[i] = new DateTimeRange();
				filter.IterationIndexRangeList[i] = new IntRange();
				// Only the list of the row's subject gets the value; the others get empty
				// patterns, so every list has one slot per condition.
				filter.FlagList[i] = new SubstringPattern(row[1] == "Flag" ? row[3] : null);
				filter.TestSetupList[i] = new SubstringPattern(row[1] == "Setup Name" ? row[3] : null);
				filter.TestTargetList[i] = new SubstringPattern(row[1] == "Device ID" ? row[3] : null);
				filter.RemarksList[i] = new SubstringPattern(row[1] == "Remarks" ? row[3] : null);
			}
			return filter;
		}

		#region Legacy mode
		[Fact]
		public void LegacyFilterRequiresEveryCriterion()
		{
			TestRecordFilter filter = new TestRecordFilter();
			filter.Legacy = true;
			filter.NotPreserved = true;
			// With both preserved choices on and no criteria set, all four pass.
			Assert.Equal("0123", Kept(filter));

			// The lower bound is inclusive: minute 20 of record 3 passes, minute 0 of record 0
			// does not.
			filter.RecordTimeRange.MinValue = new DateTime(2026, 12, 14, 10, 20, 0);
			Assert.Equal("123", Kept(filter));
			filter.TestSetup = new SubstringPattern("Id");
			Assert.Equal("1", Kept(filter));
			filter.TestSetup = null;
			filter.TestTarget = new SubstringPattern("W");
			filter.Flag = new SubstringPattern("!");
			// In legacy mode a flag pattern is a substring test, so !? of record 1 passes along
			// with ! of record 3.
			Assert.Equal("13", Kept(filter));
			filter.IterationIndexRange.MaxValue = 1;
			// The upper bound is inclusive: iteration 1 passes, record 1's iteration 2 does not.
			Assert.Equal("3", Kept(filter));
			filter.Remarks = new SubstringPattern("run");
			Assert.Equal(string.Empty, Kept(filter));
		}

		[Theory]
		[InlineData(true, true, "0123")]
		[InlineData(true, false, "012")]
		[InlineData(false, true, "3")]
		[InlineData(false, false, "")]
		public void PreservedChoicesLetThroughTheirRecords(bool preserved, bool notPreserved, string kept)
		{
			TestRecordFilter filter = new TestRecordFilter();
			filter.Preserved = preserved;
			filter.NotPreserved = notPreserved;
			filter.Legacy = true;
			// Preserved lets records 0 to 2 through and NotPreserved record 3, alike in both
			// modes.
			Assert.Equal(kept, Kept(filter));
			filter.Legacy = false;
			Assert.Equal(kept, Kept(filter));
		}
		#endregion

		#region Condition list
		/// <summary>
		/// Matches compares the whole value, so ! does not match !? and W1 does not match W1-A,
		/// while Contains tests a substring. A null remark counts as neither matching nor
		/// containing ok. In the last case record 0 passes through Remarks Matches ok alone, a
		/// result that does not depend on whether And binds first or the list is read left to
		/// right.
		/// </summary>
		[Theory]
		[InlineData("Flag|Matches|!", "0")]
		[InlineData("Flag|Does Not Match|!", "12")]
		[InlineData("Flag|Contains|!", "01")]
		[InlineData("Flag|Does Not Contain|!", "2")]
		[InlineData("Setup Name|Matches|IdVd", "0")]
		[InlineData("Setup Name|Does Not Match|IdVd", "12")]
		[InlineData("Setup Name|Contains|Id", "01")]
		[InlineData("Setup Name|Does Not Contain|Id", "2")]
		[InlineData("Device ID|Matches|W1", "1")]
		[InlineData("Device ID|Does Not Match|W1", "02")]
		[InlineData("Device ID|Contains|W1", "01")]
		[InlineData("Device ID|Does Not Contain|W1", "2")]
		[InlineData("Remarks|Matches|ok", "0")]
		[InlineData("Remarks|Does Not Match|ok", "12")]
		[InlineData("Remarks|Contains|ok", "01")]
		[InlineData("Remarks|Does Not Contain|ok", "2")]
		[InlineData("Flag|Matches|!?", "1", "And|Setup Name|Contains|Vg")]
		[InlineData("Flag|Matches|?", "02", "Or|Setup Name|Matches|IdVd")]
		[InlineData("Flag|Matches|?", "", "And|Setup Name|Contains|Id")]
		[InlineData("Flag|Matches|?", "0", "And|Setup Name|Contains|Id", "Or|Remarks|Matches|ok")]
		public void ConditionsTestTheirSubjectsAndJoinByAndOr(string first, string kept, params string[] more)
		{
			TestRecordFilter filter = Conditions(new[] { first }.Concat(more).ToArray());
			Assert.Equal(kept, Kept(filter));
		}

		[Fact]
		public void DateAndCountConditionsTestTheirRanges()
		{
			// Range subjects take their bounds from the range lists, both ends inclusive. From
			// 10:30 keeps minutes 30 and 50, to 10:30 keeps 0 and 30, and count 2 to 3 keeps
			// iterations 2 and 3.
			TestRecordFilter filter = Conditions("Date(From)||");
			filter.RecordTimeRangeList[0].MinValue = new DateTime(2026, 12, 14, 10, 30, 0);
			Assert.Equal("12", Kept(filter));
			filter.ObjectTypeList[0] = TestRecordFilterOption.OBJECTNAME_DATETO;
			filter.RecordTimeRangeList[0] = new DateTimeRange(DateTime.MinValue, new DateTime(2026, 12, 14, 10, 30, 0));
			Assert.Equal("01", Kept(filter));
			filter.ObjectTypeList[0] = TestRecordFilterOption.OBJECTNAME_COUNT;
			filter.IterationIndexRangeList[0] = new IntRange(2, 3);
			Assert.Equal("12", Kept(filter));
		}

		[Fact]
		public void NullRecordsGiveNoneAndTheDefaultConditionPassesThePreserved()
		{
			TestRecordFilter filter = new TestRecordFilter();
			// Null input gives an empty array, not null, from both calls.
			Assert.Empty(filter.Filter(null));
			Assert.Empty(filter.Link(null));
			Assert.Equal("012", Kept(filter));
		}
		#endregion

		#region Link
		[Fact]
		public void LinkAndFilterMarkChainsOfLinkedRootsAndTheirFollowers()
		{
			Guid chain = Guid.NewGuid(), single = Guid.NewGuid();
			string[] names = { "A", "a", "B", "b", "C", "D", "d" };
			// All seven records share minute 0, so array order alone places them. Uppercase names
			// become roots, D and d get a key of their own, and only B is not preserved.
			ITestRecord[] linked = names.Select(name => (ITestRecord)Record(null, name, null, null, 0, 1, name != "B")).ToArray();
			foreach (TestRecord record in linked)
			{
				if (char.IsUpper(record.LeafTestSetup[0])) record.RootTestSetup = record.LeafTestSetup;
				record.LinkKey = (record.LeafTestSetup.ToUpper() == "D") ? single : chain;
			}

			TestRecordFilter filter = new TestRecordFilter();
			filter.NotPreserved = true;
			Assert.Equal(linked, filter.Link(linked));
			// A, the newest root of the chain, is Last, B is Median and C is First, each with its
			// following record. D, alone under its key, gets None, and so does its record.
			Assert.Equal("Last Last Median Median First None None", string.Join(" ", linked.Select(r => r.LinkState)));
			Assert.Equal(linked, filter.Filter(linked));
			Assert.Equal("Last Last Median Median First None None", string.Join(" ", linked.Select(r => r.LinkState)));

			filter.NotPreserved = false;
			filter.Filter(linked);
			// With NotPreserved off, B is dropped: its own state stays Median, while its record b
			// is set to Last.
			Assert.Equal("Last Last Median Last First None None", string.Join(" ", linked.Select(r => r.LinkState)));
		}
		#endregion

		#region Copy and store
		[Fact]
		public void XmlRoundTripAndCloneKeepTheSettings()
		{
			TestRecordFilter filter = Conditions("Flag|Contains|!", "Or|Device ID|Matches|W2");
			filter.IterationIndexRangeList[1] = new IntRange(2, 5);
			filter.RecordTimeRange.MinValue = new DateTime(2026, 12, 14, 10, 0, 0);
			filter.TestSetup = new SubstringPattern("Id");
			filter.TestTarget = new SubstringPattern("W1");
			filter.Flag = new SubstringPattern("!");
			filter.Remarks = new SubstringPattern("ok");
			filter.IterationIndexRange.MaxValue = 1;
			filter.NotPreserved = true;
			// The lower time bound is also exposed as text, which the round trip must keep.
			Assert.Equal("12/14/2026 10:00:00", filter.RecordTimeRangeMinValue);

			XmlSerializer serializer = new XmlSerializer(typeof(TestRecordFilter));
			TestRecordFilter loaded = (TestRecordFilter)serializer.Deserialize(new StringReader(Serialize(serializer, filter)));

			Assert.Equal(filter.RecordTimeRangeMinValue, loaded.RecordTimeRangeMinValue);
			Assert.Equal(filter.RecordTimeRangeMaxValue, loaded.RecordTimeRangeMaxValue);
			Assert.Equal("Id W1 ! ok", string.Join(" ", loaded.TestSetup.Value, loaded.TestTarget.Value, loaded.Flag.Value, loaded.Remarks.Value));
			Assert.Equal(1, loaded.IterationIndexRangeMaxValue);
			Assert.True(loaded.Preserved && loaded.NotPreserved);
			Assert.Equal(new[] { "", "Or" }, loaded.AndOrList);
			Assert.Equal(new[] { "Flag", "Device ID" }, loaded.ObjectTypeList);
			Assert.Equal(new[] { "Contains", "Matches" }, loaded.StrOperatorList);
			Assert.Equal("W2", loaded.TestTargetList[1].Value);
			Assert.Equal(5, loaded.IterationIndexRangeList[1].MaxValue);
			Assert.Equal(new[] { false, false }, loaded.GroupList);
			// Outside legacy mode the condition list alone decides: Flag Contains ! keeps 0, 1 and
			// 3, Or Device ID Matches W2 adds 2, and the legacy criteria set above are ignored.
			Assert.Equal("0123", Kept(loaded));
			Assert.Equal("0123", Kept(filter.Clone()));

			filter.Legacy = true;
			loaded = (TestRecordFilter)serializer.Deserialize(new StringReader(Serialize(serializer, filter)));
			// In legacy mode the single criteria decide. Time from 10:00 passes all, setup Id and
			// target W1 leave 0 and 1, and flag ! and remarks ok keep both. Iteration at most 1
			// leaves record 0, which also shows the Legacy switch survives the XML.
			Assert.Equal("0", Kept(loaded));
			Assert.Equal("0", Kept(filter.Clone()));
		}

		static string Serialize(XmlSerializer serializer, TestRecordFilter filter)
		{
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, filter);
			return writer.ToString();
		}
		#endregion

		#region Options
		[Fact]
		public void OptionsListTheDistinctValuesInFirstSeenOrder()
		{
			// Record 0 appears twice and record 3 repeats flag !, so duplicates collapse while
			// first-seen order stays.
			TestRecordFilterOption option = new TestRecordFilterOption(new ITestRecord[] { records[0], records[1], records[3], records[0] });
			Assert.Equal(new[] { "IdVd", "IdVg", "Spot" }, option.TestSetups);
			Assert.Equal(new[] { "W1-A", "W1", "W3" }, option.TestTargets);
			Assert.Equal(new[] { "!", "!?" }, option.Flags);
			Assert.Equal(new[] { "And", "Or" }, option.AndOrList);
			// These names are the subject values a condition list takes.
			Assert.Equal(new[] { "Flag", "Setup Name", "Device ID", "Date(From)", "Date(To)", "Count", "Remarks" }, option.ObjectList);
			Assert.Equal(new[] { "Matches", "Does Not Match", "Contains", "Does Not Contain" }, option.StrOperatorList);

			TestRecordFilterOption none = new TestRecordFilterOption(null);
			Assert.Empty(none.TestSetups);
			Assert.Empty(none.TestTargets);
			Assert.Empty(none.Flags);
		}
		#endregion
	}
}
