/*
 * Builds five records, newest first, and runs them through the library in turn, printing each
 * result. Link sets the link states and the bundler widens a selection from them. A condition-list
 * filter then selects, a comparer sorts a copy, TestRecordFilterOption gathers distinct values,
 * and one exception shows its message.
 */
using System;
using Agilent.B1500.Test.Products.ServiceInterface;

namespace Example
{
	/// <summary>
	/// Shows the library as a caller uses it: links, filters, sorts and bundles a few records.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Each record gets a fresh key and the same target and day; the minute, which DateTime
		/// allows only from 0 to 59, sets its place in time.
		/// </summary>
		static TestRecord Record(string root, string leaf, int minute, Guid link, string flag, string remarks)
		{
			TestRecord record = new TestRecord(Guid.NewGuid());
			record.RootTestSetup = root;
			record.LeafTestSetup = leaf;
			record.TestTarget = "Wafer1";
			record.RecordTime = new DateTime(2026, 12, 14, 10, minute, 0);
			record.LinkKey = link;
			record.Flag = flag;
			record.Remarks = remarks;
			return record;
		}

		static void Print(string title, ITestRecord[] records)
		{
			Console.WriteLine(title + ":");
			foreach (ITestRecord record in records) Console.WriteLine("  " + record.LinkState + "\t" + record);
		}

		public static void Main()
		{
			// Newest first: each root is followed by a record of its group.
			Guid link = Guid.NewGuid();
			ITestRecord[] records = new ITestRecord[]
			{
				Record("Sweep", "Sweep", 40, link, "!", "second run"),
				Record(null, "IdVd", 30, link, null, null),
				Record("Sweep", "Sweep", 20, link, "?", null),
				Record(null, "IdVg", 10, link, "!", "gate"),
				Record("Spot", "Spot", 0, Guid.Empty, null, null),
			};
			// The default filter passes only preserved records, as the filter tests check, so
			// marking all five keeps every one of them in below.
			foreach (ITestRecord record in records) record.Preserved = true;

			TestRecordFilter filter = new TestRecordFilter();
			Print("Link", filter.Link(records));

			// Bundling reads the link states that Link has just set.
			TestRecordBundler bundler = new TestRecordBundler(records);
			// Leaf adds the records of this root's group, here IdVd. Link takes in the whole chain
			// from the newest root, as the bundler tests show, so both Sweep roots come with IdVd
			// and IdVg, but not Spot, whose key differs.
			Print("Bundle of the first root, Leaf", bundler.Bundle(records[0], TestRecordBundler.Scopes.Leaf));
			Print("Bundle of the first root, Link", bundler.Bundle(records[0], TestRecordBundler.Scopes.Link));

			// Records flagged "!" or whose remarks contain "gate".
			filter.ObjectTypeList = new string[] { TestRecordFilterOption.OBJECTNAME_FLAG, TestRecordFilterOption.OBJECTNAME_REMARKS };
			// The lists are parallel, one slot per condition, and each condition reads only its
			// own subject's pattern list, so unused slots hold empty patterns. Matches compares
			// the whole flag, so the first Sweep and IdVg pass.
			filter.StrOperatorList = new string[] { TestRecordFilterOption.OPERATOR_MATCHES, TestRecordFilterOption.OPERATOR_CONTAINS };
			// The first condition joins nothing, so its And/Or slot is empty.
			filter.AndOrList = new string[] { "", TestRecordFilterOption.ANDOR_OR };
			filter.FlagList = new StringPattern[] { new SubstringPattern("!"), new SubstringPattern() };
			filter.RemarksList = new StringPattern[] { new SubstringPattern(), new SubstringPattern("gate") };
			filter.GroupList = new bool[] { false, false };
			Print("Filter: Flag Matches ! Or Remarks Contains gate", filter.Filter(records));

			// Sorting a copy leaves records newest first for TestRecordFilterOption, which lists
			// values in first-seen order: Sweep, IdVd, IdVg, Spot.
			ITestRecord[] sorted = (ITestRecord[])records.Clone();
			// Comparers sort descending by default; true asks for ascending.
			Array.Sort(sorted, new TestSetupComparer(true));
			Print("Sorted by setup, ascending", sorted);

			TestRecordFilterOption option = new TestRecordFilterOption(records);
			Console.WriteLine("Setups: " + string.Join(", ", option.TestSetups));
			Console.WriteLine("Targets: " + string.Join(", ", option.TestTargets));
			Console.WriteLine("Flags: " + string.Join(", ", option.Flags));
			Console.WriteLine("Subjects: " + string.Join(", ", option.ObjectList));
			Console.WriteLine("Operators: " + string.Join(", ", option.StrOperatorList));

			Console.WriteLine(new DuplicateOnhandSetupNameException("IdVd", "Group1").Message);
		}
	}
}
