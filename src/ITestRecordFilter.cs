using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
    /// <summary>Represents a component which defines filtering process set.</summary>
    public interface ITestRecordFilter : ICloneable
    {
        #region Properties
        #region Serializeable
        /// <summary>Represents DateTime filter for record-time.</summary>
        DateTimeRange RecordTimeRange { get; }
        
        /// <summary>Represents pattern of test-setup name.</summary>
        StringPattern TestSetup { get; set; }

        /// <summary>Represents pattern of test target.</summary>
        StringPattern TestTarget { get; set; }

        /// <summary>Represents number range of testing iteration index.</summary>
        IntRange IterationIndexRange { get; }

        /// <summary>Gets or sets preserved record status.</summary>
        bool Preserved { get; set; }

        /// <summary>Gets or sets NOT-preserved record status.</summary>
        bool NotPreserved { get; set; }

        /// <summary>Represents pattern of test-record flag.</summary>
        StringPattern Flag { get; set; }

        /// <summary>Represents pattern of test-record remarks.</summary>
        StringPattern Remarks { get; set; }
        #endregion

        #endregion

        #region Methods
        /// <summary>Filters test-records</summary>
        /// <param name="records">Instances of TestRecord type.</param>
        /// <returns>Test records obtained through filter.</returns>
        ITestRecord[] Filter(ITestRecord[] records);

        /// <summary>Links test-records linking rule.</summary>
        /// <param name="records">Instances of TestRecord type.</param>
        /// <returns>Test records obtained through filter.</returns>
        ITestRecord[] Link(ITestRecord[] records);
        #endregion

        /// <summary>
        /// When true, filtering uses the single-value properties above; otherwise the per-condition
        /// lists below.
        /// </summary>
        bool Legacy { get; set; }

        /// <summary>
        /// The lists below are parallel by index: entry i of each describes one condition, and all
        /// must be the same length.
        /// </summary>
        string[] AndOrList { get; set; }

        string[] ObjectTypeList { get; set; }

        DateTimeRange[] RecordTimeRangeList { get; set; }

        StringPattern[] TestSetupList { get; set; }

        StringPattern[] TestTargetList { get; set; }

        IntRange[] IterationIndexRangeList { get; set; }

        StringPattern[] FlagList { get; set; }

        StringPattern[] RemarksList { get; set; }

        string[] StrOperatorList { get; set; }

        /// <summary>
        /// Entry i tells whether condition i groups with the condition before it.
        /// </summary>
        bool[] GroupList { get; set; }
    }
}
