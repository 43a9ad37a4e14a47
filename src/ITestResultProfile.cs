using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents header information of a test-result record.</summary>
    public interface ITestResultProfile
    {
        #region Properties
        /// <summary>Gets time-stamp of this test-result record</summary>
        DateTime TimeStamp { get; }

        /// <summary>Gets a string which represents target of the testing</summary>
        string TestTarget { get; }

        /// <summary>Gets the time-stamp of the testing.</summary>
        DateTime TestTimeStamp { get; }

        /// <summary>Gets the testing iteration index.</summary>
        int IterationIndex { get; }

        /// <summary>Gets or sets flag of this test-result.</summary>
        string Flag { get; set; }

        /// <summary>Gets or sets remarks of this test-result.</summary>
        string Remarks { get; set; }
        #endregion
    }
}
