using Agilent.B1500.Nls;
using Agilent.B1500.Test.Methods.ServiceInterface;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents a IO container for the test-result record as a form of a whole.</summary>
	public interface ITestResultRecord
    {
        #region Properties
        /// <summary>Gets data information of this test-result record.</summary>
        ITestResultProfile ResultProfile { get; }

        /// <summary>Gets profile of the testing.</summary>
        ITestSetupProfile SetupProfile { get; }

        /// <summary>Gets xml-nodes-map.</summary>
	    IXmlAppendixMap Appendices { get; }
        #endregion
    }
}
