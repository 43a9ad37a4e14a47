/*
 * Lists six record members in TestRecordFormatItems and declares a formatter that renders one
 * ITestRecord as a string, with a Customizing switch and a CustomFormat string.
 */
namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Specifies member of TestRecord.</summary>
	public enum TestRecordFormatItems
	{
		LeafTestSetup,
		RecordTime,
		IterationIndex,
		TestTarget,
		Flag,
		Remarks
	}

    public interface ITestRecordFormatter
    {
        #region Properties
        bool Customizing { get; set; }
        string CustomFormat { get; set; }
        #endregion

        #region Methods
        string Format(ITestRecord record);
        #endregion
    }
}
