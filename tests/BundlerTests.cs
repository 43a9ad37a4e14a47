/*
 * Checks TestRecordBundler against six records under two link keys: roots R1 and R2 with their
 * records l1 and l2 share one key, and R3 with l3 has another. A bundle comes back in the records'
 * own order whatever the order of the selection. BundleRestoring also changes which records are
 * preserved.
 */
using System;
using System.Linq;
using Agilent.B1500.Test.Products.ServiceInterface;
using Xunit;

namespace ServiceInterface.Tests
{
	/// <summary>
	/// Bundling a selection with the records that belong to it.
	/// </summary>
	public class BundlerTests
	{
		readonly ITestRecord[] records;
		readonly TestRecordBundler bundler;

		/// <summary>
		/// Newest first: roots R1 and R2 linked in one chain, R3 alone, each followed by a record of
		/// its group; only R3 is preserved.
		/// </summary>
		public BundlerTests()
		{
			Guid chain = Guid.NewGuid(), single = Guid.NewGuid();
			string[] names = { "R1", "l1", "R2", "l2", "R3", "l3" };
			records = new ITestRecord[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				TestRecord record = new TestRecord(Guid.NewGuid());
				record.LeafTestSetup = names[i];
				// Leaves starting with R are roots; each other record belongs to the root before
				// it.
				record.RootTestSetup = (names[i][0] == 'R') ? names[i] : null;
				// Minutes run 50, 40, down to 0, so index order is newest first.
				record.RecordTime = new DateTime(2026, 12, 14, 10, 50 - 10 * i, 0);
				record.LinkKey = (i < 4) ? chain : single;
				record.Preserved = (names[i] == "R3");
				records[i] = record;
			}
			// Link runs before the bundler is built, because its scopes read the link states.
			new TestRecordFilter().Link(records);
			bundler = new TestRecordBundler(records);
		}

		string Names(ITestRecord[] bundle)
		{
			return string.Join(" ", bundle.Select(r => r.LeafTestSetup));
		}

		ITestRecord[] Select(params int[] indices)
		{
			return indices.Select(i => records[i]).ToArray();
		}

		/// <summary>
		/// Link from R1 takes in the whole chain, R2 and both records, while from R2 or R3 it adds
		/// nothing. None keeps just the selection, in record order, as R2 l3 from indices 5 and 2.
		/// </summary>
		[Theory]
		[InlineData(TestRecordBundler.Scopes.None, "R2 l3", 5, 2)]
		[InlineData(TestRecordBundler.Scopes.Leaf, "R1 l1", 0)]
		[InlineData(TestRecordBundler.Scopes.Leaf, "R2 l2 l3", 5, 2)]
		[InlineData(TestRecordBundler.Scopes.Link, "R1 l1 R2 l2", 0)]
		[InlineData(TestRecordBundler.Scopes.Link, "R2 R3", 4, 2)]
		[InlineData(TestRecordBundler.Scopes.Leaf | TestRecordBundler.Scopes.Link, "R1 l1 R2 l2 R3 l3", 4, 2, 0)]
		public void BundleAddsWhatTheScopeTakesIn(TestRecordBundler.Scopes scope, string bundled, params int[] selection)
		{
			Assert.Equal(bundled, Names(bundler.Bundle(Select(selection), scope)));
		}

		[Fact]
		public void BundleRestoringPreservesBundledRootsAndTheRecordsOfPreservedRoots()
		{
			// Selecting R1, l2 and l3 bundles R1 with its l1. Afterwards R1 and l1 are preserved
			// as a bundled root and its record, and l3 as the record of preserved R3. l2, whose
			// root R2 is neither, stays not preserved.
			ITestRecord[] bundle = bundler.BundleRestoring(Select(0, 3, 5), TestRecordBundler.Scopes.Leaf);

			Assert.Equal("R1 l1 l2 l3", Names(bundle));
			Assert.Equal("R1 l1 R3 l3", Names(records.Where(r => r.Preserved).ToArray()));
		}

		[Fact]
		public void NullRecordsOrSelectionThrow()
		{
			Assert.Throws<ArgumentNullException>(() => new TestRecordBundler(null));
			Assert.Throws<ArgumentNullException>(() => bundler.Bundle((ITestRecord[])null, TestRecordBundler.Scopes.Leaf));
			Assert.Throws<ArgumentNullException>(() => bundler.BundleRestoring(null, TestRecordBundler.Scopes.Leaf));
		}
	}
}
