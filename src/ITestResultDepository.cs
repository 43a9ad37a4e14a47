namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents file manager for test-result records.</summary>
    public interface ITestResultDepository
    {
        #region Properties
        /// <summary>Gets working environment for this instance of the ResultDepository class.</summary>
        ITestRecordingSetup Setup { get; }
        #endregion

        #region Methods
        /// <summary>Deposits a result record to this instance of removing method in pursuance of a file name format and its removing rule.</summary>
        /// <param name="records">Test-record source to deposit.</param>
        /// <returns>The path of the result file which has been saved in this service.</returns>
        string Deposit(ITestRecord[] records);
        #endregion
    }
}
