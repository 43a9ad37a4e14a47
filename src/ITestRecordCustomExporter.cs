namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents a exporting function for test-records.</summary>
    public interface ITestRecordCustomExporter : ITestRecordExporter
    {
        #region Properties
        /// <summary>Gets or sets xslt file path.</summary>
        string XsltPath { get; set; }

        /// <summary>Gets or sets extension.</summary>
        string Extension { get; set; }
        #endregion
    }
}
