using System;
using Agilent.B1500.Test.Methods.ServiceInterface;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents link state of a test-record.</summary>
	public enum TestRecordLinkStates : byte
	{
		/// <summary>
		/// None means not linked; in a chain the newest root is First, the oldest Last, and those
		/// between Median, and non-root records take their root's state.
		/// </summary>
		None = 0,
		First,
		Median,
		Last
	}

	/// <summary>Represents a test-record.</summary>
    public interface ITestRecord
    {
        #region Properties
		/// <summary>Gets unique identifier of the test-record entity.</summary>
		Guid Key { get; }
        
		/// <summary>Gets time of execution of this entity's testing.</summary>
        DateTime RecordTime { get; }
        
		/// <summary>Gets or sets time of removing of this test entity.</summary>
        DateTime DeleteTime { get; set; }

		/// <summary>Gets the root test-setup name of this test-record entity.</summary>
        string RootTestSetup { get; }
        
		/// <summary>Gets leaf test-setup name of this test-record entity.</summary>
        string LeafTestSetup { get; }
        
		/// <summary>Gets or sets target name of this test-record entity.</summary>
        string TestTarget { get; set; }
        
		/// <summary>Gets index value of iteration count this test-record entity.</summary>
        int IterationIndex { get; }
        
		/// <summary>Gets or sets preserved status of test-record entity.</summary>
		/// <remarks>NOT-Preserved test-record entity will be removed eventually when it is pushed out of heap by succeeding record entity.</remarks>
        bool Preserved { get; set; }
        
		/// <summary>Gets or sets flag of test-record entity.</summary>
        string Flag { get; set; }
        
		/// <summary>Gets or sets comment of test-record entity.</summary>
        string Remarks { get; set; }
        
		/// <summary>Gets or sets serialized parameter values of test-record entity.</summary>
        string Parameters { get; set; }
        
		/// <summary>Gets a instance evaluates if this instance is root or not.</summary>
        bool IsRoot { get; }

		/// <summary>Gets or sets a flag represents whether the entity has link or not.</summary>
        TestRecordLinkStates LinkState { get; set; }
        
		/// <summary>Evaluates if this entity has link with specified parent entity.</summary>
        /// <param name="x">Parent entity to be evaluated.</param>
        /// <returns>Returns true if this entity has link with specified parent entity, or returns false otherwise.</returns>
        bool IsLinkedWith(ITestRecord x);

        /// <summary>
        /// Gets or sets whether the record was selected by hand.
        /// </summary>
        bool IsSelectedManually { get; set; }
        #endregion
    }
}
