/*
 * Declares a comparable, cloneable descriptor for a list of test setups, reached through its
 * Sequence. Password and read-only state use get and set method pairs, not properties. Other
 * members check setup and profile uniqueness, rename or copy a setup by profile, and report file
 * sizes and the last write time.
 */
using System;
using System.Collections.Generic;
using Agilent.B1500.DataModels;
using Agilent.B1500.Test.Methods.ServiceInterface;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents a list of test setups kept on hand.</summary>
	public interface IOnhandSetupList : IDescriptor, IComparable, ICloneable
	{
		#region Properties
		/// <summary>Gets the sequence of test setups.</summary>
		ITestSetupSequence Sequence { get; }
		#endregion

		#region Methods
		string GetPassword();
		void SetPassword(string pass);
		bool GetReadOnly();
		void SetReadOnly(bool value);
		void AssertUniqueness(ITestSetup setup);
		void AssertUniqueness(ITestSetupProfile profile);
		void RenameSetup(ITestSetupProfile profile, string name);
		void CopySetup(ITestSetupProfile profile, string name);
		void CopySetup(ITestSetupProfile profile);
		List<long> GetFileSize();
		List<long> GetChildrenFileSize();
		DateTime GetLastWriteTime();
		#endregion
	}
}
