using System;
using System.Runtime.Serialization;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents an error raised when exporting an on-hand setup list which has no name.</summary>
	[Serializable]
	public class UnnamedOnhandSetupListExportException : NlsException
	{
		/// <summary>
		/// Parameterless constructor for raising the error.
		/// </summary>
		public UnnamedOnhandSetupListExportException()
		{ }

		/// <summary>
		/// Deserialization constructor required for the exception to cross serialization
		/// boundaries.
		/// </summary>
		public UnnamedOnhandSetupListExportException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
