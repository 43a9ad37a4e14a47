/*
 * Gathers the choices a record filter can offer: the distinct setup names, targets and flags found
 * in a set of records, plus the fixed And/Or, condition-type and operator strings that
 * TestRecordFilter.Compliant compares against. The constructor runs three collectors over the same
 * records, and they share one ArrayList buffer that each clears before use. The fixed lists are
 * arrays held by each instance, and the constants are also exposed as instance properties.
 */
using System;
using System.Linq;
using System.Collections;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents a collection of option items which can be comprised to compose a retrieval.</summary>
	[Serializable]
	public class TestRecordFilterOption
	{
		public class PredefinedFlags
		{
			public const string Important= "!";
			public const string Suspicious= "?";
		}

		/// <summary>
		/// These texts must match exactly what TestRecordFilter stores in its andOrList,
		/// objectTypeList and strOperatorList entries, because Compliant compares them with Equals
		/// and a string switch.
		/// </summary>
		public const string ANDOR_AND= "And";
		public const string ANDOR_OR= "Or";
		/// <summary>
		/// Each of the three list arrays is an instance field, so every option object builds its
		/// own copy, and the list properties return those arrays directly.
		/// </summary>
		private string[] ANDOR_LIST= new string[] { ANDOR_AND, ANDOR_OR };
		public const string OBJECTNAME_FLAG= "Flag";
		public const string OBJECTNAME_SETUPNAME = "Setup Name";
		public const string OBJECTNAME_DEVICEID = "Device ID";
        public const string OBJECTNAME_DATEFROM = "Date(From)";
        public const string OBJECTNAME_DATETO = "Date(To)";
        public const string OBJECTNAME_COUNT = "Count";
        public const string OBJECTNAME_REMARKS = "Remarks";
		private string[] OBJECTNAME_LIST= new string[] { OBJECTNAME_FLAG, OBJECTNAME_SETUPNAME, OBJECTNAME_DEVICEID, OBJECTNAME_DATEFROM, OBJECTNAME_DATETO, OBJECTNAME_COUNT, OBJECTNAME_REMARKS };
        public const string OPERATOR_MATCHES = "Matches";
        public const string OPERATOR_NOTMATCH = "Does Not Match";
        public const string OPERATOR_CONTAINS = "Contains";
        public const string OPERATOR_NOTCONTAIN = "Does Not Contain";
		private string[] STROPERATOR_LIST= new string[] { OPERATOR_MATCHES, OPERATOR_NOTMATCH, OPERATOR_CONTAINS, OPERATOR_NOTCONTAIN };

		/// <summary>Creates an instance of the TestRecordFilterOption.</summary>
		/// <param name="records">An array of ITestRecord objects to be opted on.</param>
		public TestRecordFilterOption(ITestRecord[] records)
		{
			// A null input is treated as empty, so all three collected lists come out empty.
			records= records == null ? new ITestRecord[0]: records;
			
			// Capacity is the record count, the most distinct values any one collector can find.
			ArrayList buffer= new ArrayList(records.Length);
			this.testSetups= CollectTestSetups(buffer, records);
			this.testTargets= CollectTestTargets(buffer, records);
			this.flags= CollectFlags(buffer, records);
		}

		/// <summary>
		/// Returns the distinct LeafTestSetup values in order of first appearance: setups "A", "B",
		/// "A" give ["A", "B"]. ArrayList.IndexOf compares with Equals, so strings match by value
		/// and a null value is kept once.
		/// </summary>
		private static string[] CollectTestSetups(ArrayList buffer, ITestRecord[] records)
		{
			buffer.Clear();
			for (int i= 0; i < records.Length; i++)
			{
				var x= records[i].LeafTestSetup;
				if (buffer.IndexOf(x) < 0) buffer.Add(x);
			}
			// ToArray with typeof(string) builds a real string[], so the cast succeeds; the buffer
			// is then free for the next collector.
			return (string[])buffer.ToArray(typeof(string));
		}
		
		private static string[] CollectTestTargets(ArrayList buffer, ITestRecord[] records)
		{
			buffer.Clear();
			for (int i= 0; i < records.Length; i++)
			{
				var x= records[i].TestTarget;
				// Same distinct, first-appearance collection as for setups, over TestTarget.
				if (buffer.IndexOf(x) < 0) buffer.Add(x);
			}
			return (string[])buffer.ToArray(typeof(string));
		}
		
		private static string[] CollectFlags(ArrayList buffer, ITestRecord[] records)
		{
			buffer.Clear();
			for (int i= 0; i < records.Length; i++)
			{
				var x= records[i].Flag;
				// Same distinct, first-appearance collection, over Flag.
				if (buffer.IndexOf(x) < 0) buffer.Add(x);
			}
			return (string[])buffer.ToArray(typeof(string));
		}

		private string[] testSetups;
		private string[] testTargets;
		private string[] flags;

		#region Properties
		/// <summary>
		/// The getters hand out the stored arrays themselves, not copies.
		/// </summary>
		public string[]  TestSetups { get { return testSetups; } }
		public string[]  TestTargets { get { return testTargets; } }
        public string[]  Flags { get { return flags; } }
        public string[] AndOrList
        {
            get
            {
                return ANDOR_LIST;
            }
        }
        public string[] ObjectList
        {
            get 
            {
                return OBJECTNAME_LIST;
            }
        }
        public string[] StrOperatorList
        {
            get
            {
                return STROPERATOR_LIST;
            }
        }
        /// <summary>
        /// These properties return the same strings as the public constants, through an instance of
        /// the class.
        /// </summary>
        public string ObjectNameFlag
        {
            get { return OBJECTNAME_FLAG; }
        }
        public string ObjectNameSetup
        {
            get { return OBJECTNAME_SETUPNAME; }
        }
        public string ObjectNameDevice
        {
            get { return OBJECTNAME_DEVICEID; }
        }
        public string ObjectNameDateFrom
        {
            get { return OBJECTNAME_DATEFROM; }
        }
        public string ObjectNameDateTo
        {
            get { return OBJECTNAME_DATETO; }
        }
        public string ObjectNameCount
        {
            get { return OBJECTNAME_COUNT; }
        }
        public string ObjectNameRemarks
        {
            get { return OBJECTNAME_REMARKS; }
        }
        public string OperatorMatches
        {
            get { return OPERATOR_MATCHES; }
        }
        public string OperatorNotMatch
        {
            get { return OPERATOR_NOTMATCH; }
        }
        public string OperatorContains
        {
            get { return OPERATOR_CONTAINS; }
        }
        public string OperatorNotContain
        {
            get { return OPERATOR_NOTCONTAIN; }
        }
	    #endregion
	}
}
