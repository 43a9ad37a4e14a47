/*
 * Selects test records and marks how root records chain together. Filter and Link both run
 * FilterAndLink over the input in order: Filter keeps only records that pass Compliant, Link keeps
 * every non-null record, and both write LinkState onto the kept record objects. Compliant has two
 * modes: legacy ANDs the single range and pattern fields, while the default mode walks parallel
 * per-condition arrays joined by the And/Or strings of TestRecordFilterOption. Both modes apply
 * the preserved/not-preserved check, and the XML-ignored ranges serialize through their min/max
 * properties.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using System.Linq;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
    /// <summary>Represents a component which defines filtering process set.</summary>
    [Serializable, XmlRoot("TestRecordFilter", Namespace= "Agilent.B1500.Test.Products.ServiceInterface")]
    public class TestRecordFilter : ITestRecordFilter
    {
        #region Delegates
        /// <summary>
        /// Signature shared by Compliant and PassThrough, so FilterAndLink can run either the real
        /// test or a keep-everything test.
        /// </summary>
        private delegate bool FilterMethod(ITestRecord record);
        #endregion

        #region Private member
        /// <summary>
        /// Single-condition fields read only in legacy mode; preserved and notPreserved are read in
        /// both modes through TestVolatilityCompliance.
        /// </summary>
        private DateTimeRange recordTimeRange;
        private StringPattern testSetup;
        private StringPattern testTarget;
        private IntRange iterationIndexRange;
        private bool preserved;
        private bool notPreserved;
        private StringPattern flag;
        private StringPattern remarks;
        private bool legacy;
        /// <summary>
        /// Parallel arrays for the default mode: entry i of each describes condition i. Compliant
        /// visits as many conditions as objectTypeList has entries, so every array read for
        /// condition i needs an entry at index i.
        /// </summary>
        private string[] andOrList;
        private string[] objectTypeList;
        private DateTimeRange[] recordTimeRangeList;
        private StringPattern[] testSetupList;
        private StringPattern[] testTargetList;
        private IntRange[] iterationIndexRangeList;
        private StringPattern[] flagList;
        private StringPattern[] remarksList;
        private string[] strOperatorList;
        private bool[] groupList;
        #endregion

        #region Constructors
        /// <summary>Creates an instance of the TestRecordFilter.</summary>
        public TestRecordFilter()
        {
            recordTimeRange= new DateTimeRange();
            testSetup= new SubstringPattern();
            testTarget= new SubstringPattern();
            // The default iteration range starts at 1 and runs up to Int32.MaxValue.
            iterationIndexRange= new IntRange(1, Int32.MaxValue);
            // With these defaults only preserved records pass, because TestVolatilityCompliance
            // returns record.Preserved when only preserved is set.
            preserved= true;
            notPreserved= false;
            flag= new SubstringPattern();
            remarks= new SubstringPattern();
            legacy = false;
            // Each list starts with one condition whose object type is empty. Compliant's switch
            // sends an unknown type to its default case, which passes, so a fresh default-mode
            // filter accepts every record that passes the preserved check.
            andOrList = new String[1];
            andOrList[0] = "";
            objectTypeList = new String[1];
            objectTypeList[0] = "";
            recordTimeRangeList = new DateTimeRange[1];
            recordTimeRangeList[0] = new DateTimeRange();
            testSetupList = new SubstringPattern[1];
            testSetupList[0] = new SubstringPattern();
            testTargetList = new SubstringPattern[1];
            testTargetList[0] = new SubstringPattern();
            iterationIndexRangeList = new IntRange[1];
            iterationIndexRangeList[0] = new IntRange(1, Int32.MaxValue);
            flagList = new SubstringPattern[1];
            flagList[0] = new SubstringPattern();
            remarksList = new SubstringPattern[1];
            remarksList[0] = new SubstringPattern();
            strOperatorList = new String[1];
            strOperatorList[0] = "";
            groupList = new Boolean[1];
            groupList[0] = false;
        }

        /// <summary>Creates an instance of the TestRecordFilter.</summary>
        /// <param name="x">Filter source.</param>
        public TestRecordFilter(ITestRecordFilter x)
        {
            // Range and pattern objects are cloned, but all per-condition arrays are shared with
            // the source filter.
            recordTimeRange= x.RecordTimeRange.Clone();
            testSetup= x.TestSetup.Clone();
            testTarget= x.TestTarget.Clone();
            iterationIndexRange= x.IterationIndexRange.Clone();
            preserved= x.Preserved;
            notPreserved= x.NotPreserved;
            flag= x.Flag.Clone();
            remarks= x.Remarks.Clone();
            legacy = x.Legacy;
            andOrList = x.AndOrList;
            objectTypeList = x.ObjectTypeList;
            recordTimeRangeList = x.RecordTimeRangeList;
            testSetupList = x.TestSetupList;
            testTargetList = x.TestTargetList;
            iterationIndexRangeList = x.IterationIndexRangeList;
            flagList = x.FlagList;
            remarksList = x.RemarksList;
            strOperatorList = x.StrOperatorList;
            groupList = x.GroupList;
        }

        /// <summary>Copy contructor.</summary>
        /// <param name="x">Filter source.</param>
        protected TestRecordFilter(TestRecordFilter x)
        {
            // Same copy rules as the interface constructor: ranges and patterns cloned, the
            // per-condition arrays shared.
            recordTimeRange= x.recordTimeRange.Clone();
            testSetup= x.testSetup.Clone();
            testTarget= x.testTarget.Clone();
            iterationIndexRange= x.iterationIndexRange.Clone();
            preserved= x.preserved;
            notPreserved= x.notPreserved;
            flag= x.flag.Clone();
            remarks= x.remarks.Clone();
            legacy = x.legacy;
            andOrList = x.andOrList;
            objectTypeList = x.objectTypeList;
            recordTimeRangeList = x.recordTimeRangeList;
            testSetupList = x.testSetupList;
            testTargetList = x.testTargetList;
            iterationIndexRangeList = x.iterationIndexRangeList;
            flagList = x.flagList;
            remarksList = x.remarksList;
            strOperatorList = x.strOperatorList;
            groupList = x.groupList;
        }
        #endregion

        #region Properties
        #region Serializeable
        /// <summary>Represents DateTime filter for record-time.</summary>
        [XmlIgnore]
        public DateTimeRange RecordTimeRange { get { return this.recordTimeRange; } }

        /// <summary>Represents minimum value of DateTime filter for record-time.</summary>
        public string RecordTimeRangeMinValue
        {
            // Written with the invariant culture so the XML text does not depend on the machine's
            // culture. For example, DateTime.MinValue is written as 01/01/0001 00:00:00, and
            // fractional seconds are not written.
            get { return this.recordTimeRange.MinValue.ToString(CultureInfo.InvariantCulture); }
            // Changes MinValue on the existing range object because RecordTimeRange has no setter;
            // text that DateTime.Parse cannot read raises FormatException.
            set { this.recordTimeRange.MinValue= DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }

        /// <summary>Represents maximum value of DateTime filter for record-time.</summary>
        public string RecordTimeRangeMaxValue
        {
            get { return this.recordTimeRange.MaxValue.ToString(CultureInfo.InvariantCulture); }
            // Same round trip as the minimum: invariant text out, invariant parse in, written into
            // the existing range.
            set { this.recordTimeRange.MaxValue= DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }

        /// <summary>Represents pattern of test-setup name.</summary>
        [XmlElement("TestSetup", typeof(SubstringPattern))]
        public StringPattern TestSetup
        {
            get { return testSetup; }
            // A null assignment becomes an empty SubstringPattern, so Compliant and the copy
            // constructors can call members on the pattern without a null check.
            set { testSetup= value == null ? new SubstringPattern(): value; }
        }

        /// <summary>Represents pattern of test target.</summary>
        [XmlElement("TestTarget", typeof(SubstringPattern))]
        public StringPattern TestTarget
        {
            get { return testTarget; }
            set { testTarget= value == null ? new SubstringPattern(): value; }
        }

        /// <summary>Represents number range of testing iteration index.</summary>
        [XmlIgnore]
        public IntRange IterationIndexRange
        {
            get { return iterationIndexRange; }
        }

        /// <summary>Represents minimum value of the number range of testing iteration index.</summary>
        public int IterationIndexRangeMinValue
        {
            get { return iterationIndexRange.MinValue; }
            // Writes into the existing range object; IterationIndexRange is XML-ignored and has no
            // setter, so these two int properties are what the serializer stores.
            set { iterationIndexRange.MinValue= value; }
        }
        
        /// <summary>Represents maximum value of the number range of testing iteration index.</summary>
        public int IterationIndexRangeMaxValue
        {
            get { return iterationIndexRange.MaxValue; }
            set { iterationIndexRange.MaxValue= value; }
        }

        /// <summary>Gets or sets preserved record status.</summary>
        public bool Preserved
        {
            get { return preserved; }
            set { preserved= value; }
        }

        /// <summary>Gets or sets NOT-preserved record status.</summary>
        public bool NotPreserved
        {
            get { return notPreserved; }
            set { notPreserved= value; }
        }

        /// <summary>Represents pattern of test-record flag.</summary>
        [XmlElement("Flag", typeof(SubstringPattern))]
        public StringPattern Flag
        {
            get { return flag; }
            set { flag= value == null ? new SubstringPattern(): value; }
        }

        /// <summary>Represents pattern of test-record remarks.</summary>
        [XmlElement("Remarks", typeof(SubstringPattern))]
        public StringPattern Remarks
        {
            get { return remarks; }
            set { remarks= value == null ? new SubstringPattern(): value; }
        }

        public bool Legacy
        {
            // Chooses which of Compliant's two modes runs; false, the default, uses the
            // per-condition arrays.
            get { return legacy; }
            set { legacy = value; }
        }

        /// <summary>
        /// Entry i joins condition i to the result so far; Compliant never reads entry 0 and
        /// compares the others with ANDOR_AND and ANDOR_OR. The setter stores the given array as
        /// is, with no copy and no null check, as do the other list setters.
        /// </summary>
        public string[] AndOrList
        {
            get
            {
                return andOrList;
            }
            set
            {
                andOrList = value;
            }
        }

        /// <summary>
        /// Names the record member that condition i tests; the length of this array sets how many
        /// conditions Compliant visits.
        /// </summary>
        public string[] ObjectTypeList
        {
            get
            {
                return objectTypeList;
            }
            set
            {
                objectTypeList = value;
            }
        }

        /// <summary>
        /// A condition of type Date(From) or Date(To) reads entry i; both types test RecordTime
        /// against this same entry.
        /// </summary>
        public DateTimeRange[] RecordTimeRangeList
        {
            get
            {
                return recordTimeRangeList;
            }
            set
            {
                recordTimeRangeList = value;
            }
        }

        /// <summary>
        /// Read for Setup Name conditions. Matches and Does Not Match compare the pattern's Value
        /// with Equals, while Contains and Does Not Contain call the pattern's Matches; the flag,
        /// target and remarks lists are read the same way.
        /// </summary>
        public StringPattern[] TestSetupList
        {
            get
            {
                return testSetupList;
            }
            set
            {
                testSetupList = value;
            }
        }

        public StringPattern[] TestTargetList
        {
            get
            {
                return testTargetList;
            }
            set
            {
                testTargetList = value;
            }
        }

        /// <summary>
        /// Read for Count conditions, which test IterationIndex against entry i.
        /// </summary>
        public IntRange[] IterationIndexRangeList
        {
            get
            {
                return iterationIndexRangeList;
            }
            set
            {
                iterationIndexRangeList = value;
            }
        }

        public StringPattern[] FlagList
        {
            get
            {
                return flagList;
            }
            set
            {
                flagList = value;
            }
        }

        public StringPattern[] RemarksList
        {
            get
            {
                return remarksList;
            }
            set
            {
                remarksList = value;
            }
        }

        /// <summary>
        /// Operator of condition i, read only for the Flag, Setup Name, Device ID and Remarks types
        /// and compared with the OPERATOR_ constants; any other text uses Matches with no
        /// inversion.
        /// </summary>
        public string[] StrOperatorList
        {
            get
            {
                return strOperatorList;
            }
            set
            {
                strOperatorList = value;
            }
        }

        /// <summary>
        /// Marks condition i as grouped. After a passing result, a grouped Or clears validity and
        /// is still evaluated; any other grouped condition is evaluated only while validity is
        /// true, and otherwise it is skipped and the result is left unchanged.
        /// </summary>
        public bool[] GroupList
        {
            get
            {
                return groupList;
            }
            set
            {
                groupList = value;
            }
        }
        #endregion

        #endregion

        #region Methods
        public TestRecordFilter Clone()
        {
            // Runs the protected copy constructor, so the clone gets its own ranges and patterns
            // but shares the condition arrays. Replacing an array through a setter on one filter
            // leaves the other alone, but writing into an element changes both.
            return new TestRecordFilter(this);
        }
        
        object ICloneable.Clone()
        {
            // The ICloneable form returns the same copy as the typed Clone.
            return this.Clone();
        }
        #endregion

        #region ITestRecordFilter Implementation
        public ITestRecord[] Filter(ITestRecord[] records)
        {
            if (records != null) {
                // Compliant decides which records are kept; the kept collection is copied out to
                // an array in input order.
                return FilterAndLink(records, new FilterMethod(this.Compliant)).ToArray();
            } else {
                // A null input gives an empty array, not null.
                return new ITestRecord[0];
            }
        }

		public ITestRecord[] Link(ITestRecord[] records)
        {
            if (records != null) {
                // PassThrough keeps every non-null record, so Link only assigns link states and
                // returns the input without its nulls.
                return FilterAndLink(records, new FilterMethod(PassThrough)).ToArray();
            } else {
                return new ITestRecord[0];
            }
		}
        #endregion

        #region [internal] Implementations
        /// <summary>
        /// Walks records in order and keeps those that pass filterMethod. Each kept root starts a
        /// family that also holds the kept non-root records after it, and every family member ends
        /// up with its root's LinkState. The link states depend only on the kept records, because
        /// rejected ones are skipped before any linking.
        /// </summary>
        private TestRecordCollection FilterAndLink(ITestRecord[] records, FilterMethod filterMethod)
        {
            // Capacity is the input length, the most records that can be kept.
            TestRecordCollection filtered = new TestRecordCollection(records.Length);

            // lastPrimary is the latest kept root, recentFamily holds it and its kept non-root
            // followers, and linkCount counts links in the current chain of roots.
            ITestRecord lastPrimary = null;
            TestRecordCollection recentFamily = new TestRecordCollection();
            int linkCount = 0;
            for (int i = 0, n = records.Length; i < n; i++)
            {
                ITestRecord x = records[i];
                // Nulls are dropped before filterMethod runs, so the filter never sees null.
                if (x == null) continue;
                if (!filterMethod(x)) continue;

                filtered.Add(x);

                if (x.IsRoot == false)
                {
                    // Family branch
                    if (recentFamily.Count > 0) recentFamily.Add(x);
                    continue;
                }

                // Root branch
                if (x.IsLinkedWith(lastPrimary))
                {
                    // Example with kept roots A, B and C, each linked to the one before: A gets
                    // None; at B, linkCount becomes 1, so A becomes Last and B First; at C,
                    // linkCount becomes 2, so B becomes Median and C First. In input order the
                    // chain reads Last, Median, First.
                    if (++linkCount == 1) lastPrimary.LinkState= TestRecordLinkStates.Last; else lastPrimary.LinkState= TestRecordLinkStates.Median;
                    x.LinkState= TestRecordLinkStates.First;
                }
                else
                {
                    // A root that breaks the chain resets the count, so the next link again marks
                    // its previous root as Last.
                    linkCount= 0;
                    x.LinkState= TestRecordLinkStates.None;
                }

                // The previous root's state was rewritten just above, so its family copies the
                // final value here; fixing the family earlier would copy the state from before the
                // rewrite.
                FixUpLinkState(recentFamily);
                recentFamily.Clear();
                // The new family opens with this root, which also becomes the root that the next
                // one is tested against.
                recentFamily.Add(lastPrimary= x);
            }

            // The last family has no later root to trigger its fix-up, so it is done here; its
            // root keeps First or None.
            FixUpLinkState(recentFamily);

            return filtered;
        }

        /// <summary>
        /// Compliant keeps its running result in this field, not a local, so every call on the same
        /// filter shares it; after a call it holds the last record's result.
        /// </summary>
        private bool listview;
        /// <summary>
        /// Returns whether one record passes, using legacy mode or the per-condition arrays.
        /// </summary>
        private bool Compliant(ITestRecord record)
        {
            if (legacy)
            {
                // Legacy mode is a single AND of all seven checks, evaluated left to right with
                // short-circuiting.
                listview = recordTimeRange.Contains(record.RecordTime) && testSetup.Matches(record.LeafTestSetup) && testTarget.Matches(record.TestTarget) && iterationIndexRange.Contains(record.IterationIndex) && TestVolatilityCompliance(record) && flag.Matches(record.Flag) && remarks.Matches(record.Remarks);
            }
            else
            {
                // listview carries the result of the last evaluated condition; validity controls
                // whether grouped conditions are evaluated.
                listview = true;
                bool validity = true;
                if(TestVolatilityCompliance(record) == true)
                {
                    // Example with three ungrouped conditions, c0 And c1 Or c2: if c0 fails, the
                    // And at 1 sets validity false and skips c1, then the Or at 2 resets validity
                    // and evaluates c2. If c0 and c1 both pass, the Or at 2 stops the loop with
                    // true. The result is (c0 And c1) Or c2.
                    for (int i = 0; i < this.objectTypeList.Length; ++i)
                    {
                        // Condition 0 skips this block and is always evaluated; for later
                        // conditions, listview here is the result so far.
                        if (i != 0 && listview)
                        {
                            if (groupList[i])
                            {
                                // OR
                                if (andOrList[i].Equals(TestRecordFilterOption.ANDOR_OR))
                                {
                                    // The condition is still evaluated below and replaces the
                                    // passing result.
                                    validity = false;
                                }
                                else // AND
                                {
                                    if (validity)
                                    {
                                        // Do nothing
                                    }
                                    else
                                    {
                                        // Skipping keeps the passing result as it is.
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                // OR
                                if (andOrList[i].Equals(TestRecordFilterOption.ANDOR_OR))
                                {
                                    // The result so far is true and an Or cannot make it false, so
                                    // the loop stops and the record passes.
                                    break;
                                }
                                else // AND
                                {
                                    if (andOrList[i].Equals(TestRecordFilterOption.ANDOR_AND))
                                    {
                                        // The And goes on with the passing result, so this
                                        // condition decides the result and validity is turned back
                                        // on.
                                        validity = true;
                                    }
                                }
                            }
                        }
                        else if (i != 0 && !listview)
                        {
                            if (groupList[i])
                            {
                                // After a failure, a grouped condition is tried only while
                                // validity is true; otherwise it is skipped and the record stays
                                // rejected.
                                if (validity)
                                {
                                    // Do nothing
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (andOrList[i].Equals(TestRecordFilterOption.ANDOR_AND))
                                {
                                    // The And chain has failed: this condition is not evaluated,
                                    // and the record stays rejected unless a later "Or" passes.
                                    validity = false;
                                    continue;
                                }
                                else
                                {
                                    // A failure followed by an Or, or by any text other than And,
                                    // evaluates this condition afresh.
                                    validity = true;
                                }
                            }
                        }

                        // The string switch compares object type names exactly, so a name that
                        // differs in any character falls to the default case.
                        switch (objectTypeList[i])
                        {
                            case TestRecordFilterOption.OBJECTNAME_FLAG:
                                if (strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_MATCHES)
                                    || strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTMATCH))
                                {
                                    // Matches and Does Not Match need the whole value to equal the
                                    // record's flag: a Value of "ab" passes "ab" but not "abc".
                                    // Contains and Does Not Contain use the pattern's own Matches.
                                    listview = flagList[i].Value.Equals(record.Flag);
                                }
                                else
                                {
                                    listview = flagList[i].Matches(record.Flag);
                                }

                                if (strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTMATCH)
                                    || strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTCONTAIN))
                                {
                                    // The two negative operators invert the result of the positive
                                    // test.
                                    listview = !listview;
                                }
                                break;
                            case TestRecordFilterOption.OBJECTNAME_SETUPNAME:
                                if (strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_MATCHES)
                                    || strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTMATCH))
                                {
                                    listview = testSetupList[i].Value.Equals(record.LeafTestSetup);
                                }
                                else
                                {
                                    listview = testSetupList[i].Matches(record.LeafTestSetup);
                                }

                                if (strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTMATCH)
                                    || strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTCONTAIN))
                                {
                                    listview = !listview;
                                }
                                break;
                            case TestRecordFilterOption.OBJECTNAME_DEVICEID:
                                if (strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_MATCHES)
                                    || strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTMATCH))
                                {
                                    listview = testTargetList[i].Value.Equals(record.TestTarget);
                                }
                                else
                                {
                                    listview = testTargetList[i].Matches(record.TestTarget);
                                }

                                if (strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTMATCH)
                                    || strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTCONTAIN))
                                {
                                    listview = !listview;
                                }
                                break;
                            case TestRecordFilterOption.OBJECTNAME_DATEFROM: case TestRecordFilterOption.OBJECTNAME_DATETO:
                                // Date(From) and Date(To) run the same test, a RecordTime check
                                // against the range at entry i.
                                listview = recordTimeRangeList[i].Contains(record.RecordTime);
                                break;
                            case TestRecordFilterOption.OBJECTNAME_COUNT:
                                listview = iterationIndexRangeList[i].Contains(record.IterationIndex);
                                break;
                            case TestRecordFilterOption.OBJECTNAME_REMARKS: // remarks
                                if (strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_MATCHES)
                                    || strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTMATCH))
                                {
                                    listview = remarksList[i].Value.Equals(record.Remarks);
                                }
                                else
                                {
                                    listview = remarksList[i].Matches(record.Remarks);
                                }

                                if (strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTMATCH)
                                    || strOperatorList[i].Equals(TestRecordFilterOption.OPERATOR_NOTCONTAIN))
                                {
                                    listview = !listview;
                                }
                                break;
                            default:
                                // An unknown or empty type passes, as in the constructor's default
                                // condition.
                                listview = true;
                                break;
                        }
                    }
                }
                else
                {
                    // Failing the preserved check rejects the record before any condition runs.
                    listview = false;
                }
            }
            return listview;
        }
        
        private bool TestVolatilityCompliance(ITestRecord record)
        {
            // Both flags accept all records, preserved alone accepts preserved records, and
            // not-preserved alone accepts the rest.
            if (preserved && notPreserved) return true;
            if (preserved) return record.Preserved;
            // With neither flag set, every record is rejected.
            return notPreserved && record.Preserved == false;
        }
        
        private static bool PassThrough(ITestRecord record)
        {
            // Lets Link reuse FilterAndLink while keeping every record.
            return true;
        }
        
        /// <summary>
        /// Copies the root's LinkState (element 0) to every later member; an empty or one-element
        /// family is left as it is.
        /// </summary>
        private static void FixUpLinkState(TestRecordCollection collection)
        {
            for (int i = 1, n = collection.Count; i < n; i++)
            {
                collection[i].LinkState= collection[0].LinkState;
            }
        }
        #endregion
    }
}
