/*
 * Defines a serializable test record and a helper that expands a selection of records into groups
 * taken from a master record array. TestRecord exposes each field twice: the public properties
 * store and return values as they are, while the explicit ITestRecord members turn null strings
 * into empty ones and some of them trim or normalise input. Assign goes through that interface
 * view. Equality and hashing use the key alone. TestRecordBundler keeps the master array and, per
 * call, sorts the chosen axes by record time, widens qualifying roots into the blocks that follow
 * them in the array, and BundleRestoring also sets Preserved on the result.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
    #region TestRecord
    /// <summary>
    /// Record of one test run. The XML view uses the public properties, where strings may be null;
    /// the [XmlIgnore] interface members give callers a null-free view over the same fields.
    /// </summary>
    [Serializable, XmlRoot("TestRecord", Namespace = "Agilent.B1500.Test.Products.ServiceInterface")]
    public class TestRecord : ITestRecord, ICloneable, IComparable
    {
        /// <summary>
        /// Handler signature for notifications that carry a single TestRecord.
        /// </summary>
        public delegate void EventHandler(object sender, EventArgs args);
        /// <summary>
        /// Event payload that only wraps the record it was created with.
        /// </summary>
        public class EventArgs : System.EventArgs
        {
            TestRecord record;
            public EventArgs(TestRecord record) { this.record = record; }
            public TestRecord Record { get { return record; } }
        }
        /// <summary>
        /// Writes and reads a record as twelve named entries, one per persisted field; the
        /// constants are the entry names, so renaming one breaks reading of data stored under the
        /// old name.
        /// </summary>
        public class SerializationSurrogate : ISerializationSurrogate
        {
            public const string Key = "Key";
            public const string LinkKey = "LinkKey";
            public const string RecordTime = "RecordTime";
            public const string DeleteTime = "DeleteTime";
            public const string RootTestSetup = "RootTestSetup";
            public const string LeafTestSetup = "LeafTestSetup";
            public const string TestTarget = "TestTarget";
            public const string IterationIndex = "IterationIndex";
            public const string Preserved = "Preserved";
            public const string Flag = "Flag";
            public const string Remarks = "Remarks";
            public const string Parameters = "Parameters";
            /// <summary>
            /// Objects that are not a TestRecord are skipped, so nothing is written for them. Link
            /// state and manual selection are not persisted.
            /// </summary>
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                TestRecord record = obj as TestRecord;
                if (record == null) return;
                info.AddValue(Key, record.Key);
                info.AddValue(LinkKey, record.LinkKey);
                info.AddValue(RecordTime, record.RecordTime);
                info.AddValue(DeleteTime, record.DeleteTime);
                info.AddValue(RootTestSetup, record.RootTestSetup);
                info.AddValue(LeafTestSetup, record.LeafTestSetup);
                info.AddValue(TestTarget, record.TestTarget);
                info.AddValue(IterationIndex, record.IterationIndex);
                info.AddValue(Preserved, record.Preserved);
                info.AddValue(Flag, record.Flag);
                info.AddValue(Remarks, record.Remarks);
                info.AddValue(Parameters, record.Parameters);
            }
            /// <summary>
            /// Fills the given object in place and returns it. Streams that lack DeleteTime or
            /// Parameters still load, because those two reads swallow SerializationException and
            /// leave the field as it was on the object passed in; every other entry must be
            /// present.
            /// </summary>
            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                TestRecord record = obj as TestRecord;
                if (record == null) return obj;
                record.Key = (Guid)info.GetValue(Key, typeof(Guid));
                record.LinkKey = (Guid)info.GetValue(LinkKey, typeof(Guid));
                record.RecordTime = (DateTime)info.GetValue(RecordTime, typeof(DateTime));
                try
                {
                    record.DeleteTime = (DateTime)info.GetValue(DeleteTime, typeof(DateTime));
                }
                catch (SerializationException)
                {
                }
                record.RootTestSetup = info.GetString(RootTestSetup);
                record.LeafTestSetup = info.GetString(LeafTestSetup);
                record.TestTarget = info.GetString(TestTarget);
                // Goes through the public setter, so a stored 0 or negative index comes back as 1.
                record.IterationIndex = info.GetInt32(IterationIndex);
                record.Preserved = info.GetBoolean(Preserved);
                record.Flag = info.GetString(Flag);
                record.Remarks = info.GetString(Remarks);
                try
                {
                    record.Parameters = info.GetString(Parameters);
                }
                catch (SerializationException)
                {
                }
                return record;
            }
        }
        #region v v v - Temporary Imlementation - v v v
        Guid key;
        public Guid Key { get { return key; } set { key = value; } }
        #endregion ^ ^ ^ - Temporary Imlementation - ^ ^ ^

        /// <summary>
        /// Two records count as linked only when both carry the same non-empty link key; Guid.Empty
        /// means unlinked.
        /// </summary>
        Guid linkKey;
        public Guid LinkKey { get { return linkKey; } set { linkKey = value; } }

        DateTime recordTime;
        /// <summary>
        /// The interface view only reads the time; writing it takes the public property.
        /// </summary>
        [XmlIgnore]
        DateTime ITestRecord.RecordTime { get { return recordTime; } }
        public DateTime RecordTime { get { return recordTime; } set { recordTime = value; } }

        DateTime deleteTime;
        [XmlIgnore]
        DateTime ITestRecord.DeleteTime { get { return deleteTime; } set { deleteTime = value; } }
        public DateTime DeleteTime { get { return deleteTime; } set { deleteTime = value; } }

        string rootTestSetup;
        /// <summary>
        /// Null becomes an empty string here, while the public property returns null.
        /// </summary>
        [XmlIgnore]
        string ITestRecord.RootTestSetup { get { return rootTestSetup ?? string.Empty; } }
        public string RootTestSetup { get { return rootTestSetup; } set { rootTestSetup = value; } }

        string leafTestSetup;
        [XmlIgnore]
        string ITestRecord.LeafTestSetup { get { return leafTestSetup ?? string.Empty; } }
        public string LeafTestSetup { get { return leafTestSetup; } set { leafTestSetup = value; } }

        string testTarget;
        /// <summary>
        /// Interface setter stores null as an empty string, so values assigned through ITestRecord
        /// are never null.
        /// </summary>
        [XmlIgnore]
        string ITestRecord.TestTarget { get { return testTarget ?? string.Empty; } set { testTarget = value ?? string.Empty; } }
        public string TestTarget { get { return testTarget; } set { testTarget = value; } }

        int iterationIndex;
        [XmlIgnore]
        int ITestRecord.IterationIndex { get { return iterationIndex; } }
        /// <summary>
        /// Clamps to at least 1: assigning 0 or -3 stores 1.
        /// </summary>
        public int IterationIndex { get { return iterationIndex; } set { iterationIndex = Math.Max(value, 1); } }

        bool preserved;
        public bool Preserved { get { return preserved; } set { preserved = value; } }

        string flag;
        /// <summary>
        /// Interface setter trims and stores null when nothing is left: "  A1 " becomes "A1", "   "
        /// becomes null, and the getter then reports an empty string.
        /// </summary>
        [XmlIgnore]
        string ITestRecord.Flag { get { return flag ?? string.Empty; } set { flag = ((value == null) || ((value = value.Trim()).Length == 0)) ? null : value; } }
        public string Flag { get { return flag; } set { flag = value; } }

        string remarks;
        /// <summary>
        /// Same trimming rule as Flag: a blank remark is kept as null, and ToString then leaves out
        /// the quoted remark.
        /// </summary>
        [XmlIgnore]
        string ITestRecord.Remarks { get { return remarks ?? string.Empty; } set { remarks = ((value == null) || ((value = value.Trim()).Length == 0)) ? null : value; } }
        public string Remarks { get { return remarks; } set { remarks = value; } }

        string parameters;
        [XmlIgnore]
        string ITestRecord.Parameters { get { return parameters ?? string.Empty; } set { parameters = value ?? string.Empty; } }
        public string Parameters { get { return parameters; } set { parameters = value; } }

        TestRecordLinkStates linkState;
        /// <summary>
        /// Not serialized; the bundler uses it to decide whether a root is widened by link.
        /// </summary>
        [XmlIgnore]
        public TestRecordLinkStates LinkState { get { return linkState; } set { linkState = value; } }

        /// <summary>
        /// A record is a root when its root setup name is non-empty; a null or "" name means it is
        /// not a root.
        /// </summary>
        public bool IsRoot { get { return rootTestSetup != null && rootTestSetup.Length > 0; } }

        bool selectedManually;
        [XmlIgnore]
        public bool IsSelectedManually { get { return selectedManually; } set { selectedManually = value; } }

        /// <summary>
        /// A record with the empty key.
        /// </summary>
        public TestRecord() : this(Guid.Empty) { }
        /// <summary>
        /// Defaults: no link, RecordTime at DateTime.MaxValue, DeleteTime at DateTime.MinValue,
        /// iteration 1, all strings null.
        /// </summary>
        public TestRecord(Guid key)
        {
            this.key = key;
            linkKey = Guid.Empty;
            linkState = TestRecordLinkStates.None;
            recordTime = DateTime.MaxValue;
            deleteTime = DateTime.MinValue;
            rootTestSetup = null;
            leafTestSetup = null;
            testTarget = null;
            iterationIndex = 1;
            preserved = false;
            flag = null;
            remarks = null;
            parameters = null;
        }

        /// <summary>
        /// Copies the field values of another record but not its identity: key and link key are
        /// reset to Guid.Empty, so the copy is not Equal to the source. When the source is a
        /// TestRecord, its interface getters hand over empty strings in place of nulls.
        /// </summary>
        public TestRecord(ITestRecord source)
        {
            key = Guid.Empty;
            linkKey = Guid.Empty;
            linkState = source.LinkState;
            recordTime = source.RecordTime;
            deleteTime = source.DeleteTime;
            rootTestSetup = source.RootTestSetup;
            leafTestSetup = source.LeafTestSetup;
            testTarget = source.TestTarget;
            iterationIndex = source.IterationIndex;
            preserved = source.Preserved;
            flag = source.Flag;
            remarks = source.Remarks;
            parameters = source.Parameters;
        }

        /// <summary>
        /// Exact field copy, including key and link key, so a clone is Equal to its source.
        /// </summary>
        protected TestRecord(TestRecord source)
        {
            key = source.key;
            linkKey = source.linkKey;
            linkState = source.linkState;
            recordTime = source.recordTime;
            deleteTime = source.deleteTime;
            rootTestSetup = source.rootTestSetup;
            leafTestSetup = source.leafTestSetup;
            testTarget = source.testTarget;
            iterationIndex = source.iterationIndex;
            preserved = source.preserved;
            flag = source.flag;
            remarks = source.remarks;
            parameters = source.Parameters;
        }

        public TestRecord Clone() { return new TestRecord(this); }
        object ICloneable.Clone() { return Clone(); }

        /// <summary>
        /// Delegates to CompareTo, so two records are equal only when their keys match; null and
        /// non-TestRecord objects give false, as the ArgumentException and any other exception
        /// become false.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                return (CompareTo(obj) == 0);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the key, matching Equals, so records with the same key hash alike.
        /// </summary>
        public override int GetHashCode() { return key.GetHashCode(); }

        /// <summary>
        /// Orders by key only. Null sorts before this record (result 1). Any other type raises
        /// ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            try
            {
                TestRecord other = (TestRecord)obj;
                return (other == null) ? 1 : key.CompareTo(other.key);
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Copies only the user-editable fields through the interface setters, so Flag and Remarks
        /// are trimmed and blank values become null, while TestTarget and Parameters turn null into
        /// empty. Key, link, record time, setups and iteration index stay unchanged.
        /// </summary>
        public TestRecord Assign(ITestRecord x)
        {
            if (x == null) throw new ArgumentNullException();

            ((ITestRecord)this).Preserved       = x.Preserved;
            ((ITestRecord)this).Flag            = x.Flag;
            ((ITestRecord)this).Remarks         = x.Remarks;
            ((ITestRecord)this).TestTarget      = x.TestTarget;
            ((ITestRecord)this).DeleteTime      = x.DeleteTime;
            ((ITestRecord)this).Parameters      = x.Parameters;

            // Returns this so calls can be chained.
            return this;
        }

        #region v v v - Temporary Imlementation - v v v
        // == true if two records have the same link key and it is not empty
        public bool IsLinkedWith(ITestRecord x)
        {
            // Records of other ITestRecord types never count as linked.
            TestRecord y = x as TestRecord;
            return (linkKey != Guid.Empty) && (y != null) && (linkKey == y.linkKey);
        }
        #endregion ^ ^ ^ - Temporary Imlementation - ^ ^ ^

        /// <summary>
        /// Builds a one-line label. Example: flag "F", leaf "S", target "T", iteration 2, remarks
        /// "r" gives F S [T(2) "r"; followed by the record time and "]". Without remarks the part
        /// reads [T(2) ; time].
        /// </summary>
        public override string ToString()
        {
            return Concatenate(string.Empty,
                        ((flag == null) || (flag.Length == 0)) ? string.Empty : flag + " ",
                        (leafTestSetup == null) ? string.Empty : leafTestSetup + " ",
                        "[",
                        (testTarget == null) ? string.Empty : testTarget,
                        "(",
                        iterationIndex.ToString(),
                        ")",
                        " ",
                        ((remarks != null) && (remarks.Length > 0)) ? "\"" + remarks + "\"" : string.Empty,
                        "; ",
                        recordTime.ToString(),
                        "]"
                    );
        }

        /// <summary>
        /// Joins args with the delimiter between neighbours, not at the ends; no args gives an
        /// empty string.
        /// </summary>
        private static string Concatenate(string delimiter, params string[] args)
        {
            string result = string.Empty;
            if (args.Length > 0)
            {
                result += args[0];
                for (int i = 1; i < args.Length; i++) result = result + delimiter + args[i];
            }
            return result;
        }
    }
    #endregion

    #region TestRecordBundler
    /// <summary>
    /// Expands selected records into groups using the master array given at construction. Positions
    /// in that array define the groups: a root is followed by the records that belong to it.
    /// </summary>
    [Serializable]
    public class TestRecordBundler
    {
        ITestRecord[] records;

        /// <summary>
        /// The array is kept, not copied, so later changes by the caller show up in bundling; a
        /// null array is rejected.
        /// </summary>
        public TestRecordBundler(ITestRecord[] records)
        {
            if (records == null) throw new ArgumentNullException();
            this.records = records;
        }

        /// <summary>
        /// Leaf and Link act as bit flags; Leaf | Link (3) picks the combined mode.
        /// </summary>
        public enum Scopes
        {
            None = 0,
            Leaf = 1,
            Link = 2
        };

        public ITestRecord[] Bundle(ITestRecord axis, Scopes scope) { return Bundle(new ITestRecord[] { axis }, scope); }
        public ITestRecord[] Bundle(ITestRecord[] axes, Scopes scope)
        {
            if (axes == null) throw new ArgumentNullException();
            return BundleScoping(axes, scope).ToArray();
        }

        /// <summary>
        /// Same as Bundle, then sets Preserved on bundled records as Restore describes.
        /// </summary>
        public ITestRecord[] BundleRestoring(ITestRecord[] axes, Scopes scope)
        {
            if (axes == null) throw new ArgumentNullException();
            return Restore(BundleScoping(axes, scope)).ToArray();
        }

        /// <summary>
        /// Works on a sorted copy of the axes. Scopes None or any unlisted value returns that copy
        /// without widening.
        /// </summary>
        private TestRecordCollection BundleScoping(ITestRecord[] axes, Scopes scope)
        {
            // The selection is processed newest first by record time, so later roots add their
            // groups first.
            TestRecordCollection bundle = new TestRecordCollection(axes.Length);
            TestRecordCollection ordered = new TestRecordCollection(axes);
            ordered.Sort(delegate(ITestRecord record) { return record.RecordTime; });

            switch (scope)
            {
                case Scopes.Leaf : return BundleLeaves(ordered, bundle);
                case Scopes.Link : return BundleLinks(ordered, bundle);
                case Scopes.Leaf | Scopes.Link : return BundleLinksAndLeaves(ordered, bundle);
                default : return ordered;
            }
        }

        #region v v v - Leaf and Root scoping - v v v
        /// <summary>
        /// Null axes are skipped; each remaining one is handled by BundleLeaf in sorted order.
        /// </summary>
        private TestRecordCollection BundleLeaves(TestRecordCollection ordered, TestRecordCollection bundle)
        {
            for (int i = 0; i < ordered.Count; i++) if (ordered[i] != null) BundleLeaf(ordered[i], bundle);
            return bundle;
        }

        /// <summary>
        /// A non-root axis is added once, with no widening.
        /// </summary>
        private void BundleLeaf(ITestRecord axis, TestRecordCollection bundle)
        {
            if (!axis.IsRoot)
            {
                if (bundle.IndexOf(axis) < 0) bundle.Add(axis);
                return;
            }

            // Lookup uses Equals, which for TestRecord compares keys; a root not in the master
            // array adds nothing.
            int index = Array.IndexOf(records, axis);
            if (index < 0) return;
            int end = index;
            while (++end < records.Length)
            {
                if (records[end] == null) continue;
                // Null slots are stepped over. The block ends at the next root or at the first
                // record not linked with this root. Example: [R1, a, b, R2] with a and b linked to
                // R1 gives end 3.
                if (records[end].IsRoot || !records[end].IsLinkedWith(records[index])) break;
            }
            // Copies positions index to end-1, including any null slots in between, and appends
            // the block as a whole.
            ITestRecord[] link = new ITestRecord[end - index];
            Array.Copy(records, index, link, 0, link.Length);
            bundle.AddRange(link);
        }
        #endregion ^ ^ ^ - Leaf and Root scoping - ^ ^ ^

        #region v v v - Link and Root scoping - v v v
        private TestRecordCollection BundleLinks(TestRecordCollection ordered, TestRecordCollection bundle)
        {
            for (int i = 0; i < ordered.Count; i++) if (ordered[i] != null) BundleLink(ordered[i], bundle);
            return bundle;
        }

        /// <summary>
        /// Widens only a root whose LinkState is Last; other axes are added once on their own.
        /// </summary>
        private void BundleLink(ITestRecord axis, TestRecordCollection bundle)
        {
            if (!axis.IsRoot || (axis.LinkState != TestRecordLinkStates.Last))
            {
                if (bundle.IndexOf(axis) < 0) bundle.Add(axis);
                return;
            }

            int index = Array.IndexOf(records, axis);
            if (index < 0) return;
            int end = index;
            while (++end < records.Length)
            {
                // Unlike BundleLeaf, a following root does not stop the scan: every non-null
                // record that shares the link key extends the block. Example: [R1, x, R2, y] all
                // linked gives all four.
                if ((records[end] != null) && !records[end].IsLinkedWith(records[index])) break;
            }
            ITestRecord[] link = new ITestRecord[end - index];
            Array.Copy(records, index, link, 0, link.Length);
            bundle.AddRange(link);
        }
        #endregion ^ ^ ^ - Link and Root scoping - ^ ^ ^

        #region v v v - Link and Leaf xor Root scoping - v v v
        /// <summary>
        /// Roots in state Last are widened by link; all other axes go through BundleLeaf, unless an
        /// earlier link block already added them.
        /// </summary>
        private TestRecordCollection BundleLinksAndLeaves(TestRecordCollection ordered, TestRecordCollection bundle)
        {
            for (int i = 0; i < ordered.Count; i++)
            {
                if (ordered[i] == null) continue;
                if (ordered[i].IsRoot && (ordered[i].LinkState == TestRecordLinkStates.Last)) BundleLink(ordered[i], bundle);
                else if (bundle.IndexOf(ordered[i]) < 0) BundleLeaf(ordered[i], bundle);
            }
            return bundle;
        }
        #endregion ^ ^ ^ - Link and Leaf scoping - ^ ^ ^

        /// <summary>
        /// Walks the master array in order and remembers the most recent root. A bundled root is
        /// marked Preserved; a bundled non-root is marked Preserved when its latest preceding root
        /// is Preserved, which includes one marked earlier in this walk. Example: [R1, a] with both
        /// bundled marks both.
        /// </summary>
        private TestRecordCollection Restore(TestRecordCollection bundle)
        {
            // Counts bundled entries not yet met so the walk can stop as soon as the last one is
            // found.
            int uncleared = bundle.Count;
            int index;
            ITestRecord root = null;
            for (int i = 0; i < records.Length; i++)
            {
                if (records[i] == null) continue;
                // The root is updated before the bundle check, so a root outside the bundle still
                // governs the records after it.
                if (records[i].IsRoot) root = records[i];
                if ((index = bundle.IndexOf(records[i])) < 0) continue;
                if (bundle[index].IsRoot) bundle[index].Preserved = true;
                else if ((root != null) && root.Preserved) bundle[index].Preserved = true;
                if (--uncleared == 0) break;
            }
            return bundle;
        }
    }
    #endregion
}
