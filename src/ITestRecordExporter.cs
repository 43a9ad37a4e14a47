namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents a exporting function for test-records.</summary>
	public interface ITestRecordExporter
    {
        #region Properties
        /// <summary>Gets or sets export enabled status.</summary>
        bool Enabled { get; set; }
        #endregion
    }
}
